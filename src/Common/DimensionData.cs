using System;
using Autodesk.Revit.DB;

namespace Welvidor.RevitAPI.Common {
	/// <summary>
	/// Instances order by Area(), but equality and hashing go by ToString(), so two sizes with
	/// equal area can compare as 0 yet not be Equal.
	/// </summary>
	public class DimensionData : IComparable<DimensionData> {
		private double diameter;
		private double width;
		private double height;

		/// <summary>
		/// Set only by the constructors; Swap() exchanges width and height but never changes the
		/// shape.
		/// </summary>
		private ConnectorProfileType shape;//0 round, 1 rectangular

		/// <summary>
		/// Constructor for DimensionData
		/// </summary>
		/// <param name="diam">diameter in decimal feet</param>
		public DimensionData(double diam) {
			this.diameter = diam;
			shape = ConnectorProfileType.Round;
		}

		/// <summary>
		/// Constructor for DimensionData
		/// </summary>
		/// <param name="w">width in decimal feet</param>
		/// <param name="h">height in decimal feet</param>
		public DimensionData(double w, double h) {
			width = w;
			height = h;
			shape = ConnectorProfileType.Rectangular;
		}

		private DimensionData() {
			diameter = 0.0;
			width = 0.0;
			height = 0.0;
			shape = ConnectorProfileType.Invalid;
		}

		/// <summary>
		/// diameter, width and height equals zero
		/// </summary>
		public static DimensionData ZeroDimension {
			get { return new DimensionData(); }
		}

		public double Diameter {
			get { return diameter; }
		}

		public double Width {
			get { return width; }
		}

		public double Height {
			get { return height; }
		}

		public ConnectorProfileType Shape {
			get { return shape; }
		}

		/// <summary>
		/// Check if diameter, height and width are approximately equals to zero.
		/// </summary>
		public bool IsZero {
			get { 
				// All three fields must be under 1e-05; a negative value also counts as zero here.
				return ((Diameter < 1e-05) && 
				        (Width < 1e-05) && 
				        (Height < 1e-05));
			}
		}

		/// <summary>
		/// Area of shape
		/// </summary>
		/// <returns>Area of shape</returns>
		public double Area() {
			double area = 0;
			
			if (shape == ConnectorProfileType.Round) {
				// Example: a diameter of 0.5 ft gives PI * 0.25 * 0.25, about 0.19635 square feet.
				area = Math.PI * (Diameter / 2) * (Diameter / 2);
			} else if (shape == ConnectorProfileType.Invalid) {
					
			} else {
				// Example: 0.5 x 0.25 ft gives 0.125 square feet.
				area = Width * Height;
			}
			
			return area;
		}
		
		/// <summary>
		/// Swap height with width
		/// </summary>
		public void Swap() {
			double temp = height;
			height = width;
			width = temp;
		}

		/// <summary>
		/// Comparison of two dimension rarely accurate for round and rectangular dimension, because
		/// it does two dimemensions by a height and width or a diameter only.
		/// </summary>
		/// <param name="size"></param>
		/// <returns>return 1 for if this > size, 0 if this == size and -1 if this &lt; size</returns>
		public virtual int CompareTo(DimensionData size) {
			// A null argument sorts this instance before it, as -1.
			if (size == null) return -1;
			if (IsBiggerThan(size)) return 1;
			if (size.IsBiggerThan(this)) return -1;
				
			return 0;
		}
		
		/// <summary>
		/// Overrides default method Equals, checks if this and obj are same. 
		/// </summary>
		/// <param name="obj">any object</param>
		/// <returns>true if equals and false if not equals</returns>
		public override bool Equals(object obj) {
			if (obj == null) return false;
				
			DimensionData d = obj as DimensionData;
			if (d == null) return false;
				
			// Values are compared after rounding to 5 decimals, so 0.500001 and 0.5 are equal; a
			// round and a rectangular size never match, because only the rectangular string has an
			// "x".
			return ToString().Equals(d.ToString());
		}

		/// <summary>
		/// Overrides default method GetHashCode, implements own Hashcode
		/// </summary>
		/// <returns>Hashcode of DimensionData</returns>
		public override int GetHashCode() {
			return ToString().GetHashCode();
		}

		/// <summary>
		/// Check if this dimension A has bigger Area() &gt; B.Area()
		/// </summary>
		/// <param name="otherSize">Other dimension B</param>
		/// <returns>true if A.Area &gt; B.Area</returns>

		public bool IsBiggerThan(DimensionData otherSize) {
			if (this.Area() > otherSize.Area())
				return true;

			return false;
		}

		/// <summary>
		/// Check if this dimension is round.
		/// </summary>
		/// <returns>true is dimension has round shape</returns>
		public bool IsRound() {
			if (shape == ConnectorProfileType.Round)
				return true;

			return false;
		}

		/// <summary>
		/// Overrides default method ToString
		/// </summary>
		/// <returns>string DimensionData
		/// </returns>
		public override string ToString() {
			if (shape == ConnectorProfileType.Round) {
				// Convert.ToString uses the current culture, so the decimal separator in this text
				// can differ between machines.
				return Convert.ToString(Math.Round(diameter, 5));
			} else {
				// Every non-round shape, including Invalid from ZeroDimension, is written as width
				// x height, for example "0x0".
				string s = Convert.ToString(Math.Round(width, 5));
				s += "x";
				s += Convert.ToString(Math.Round(height, 5));
				
				return s;
			}
		}
	} // class DimensionData
} // namespace RevitAPI.Common
