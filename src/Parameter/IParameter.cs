/*
 * Describes a parameter by name and instance and shared flags, plus an inherited identifier
 * string.
 */
namespace Welvidor.RevitAPI.Parameter
{
    public interface IParameter :IParameterIdentifier
    {
        bool IsInstance { get; set; }

        bool IsShared { get; set; }

        string Name { get; set; }
    }
}
