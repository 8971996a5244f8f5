// Stand-in for the Revit API, not the Revit host: a document keeps its elements in creation
// order and is modifiable only inside a started transaction.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        private readonly List<Element> elements = new List<Element>();
        private readonly Dictionary<ElementId, Element> elementsById = new Dictionary<ElementId, Element>();

        public Document(bool isFamilyDocument = false)
        {
            IsFamilyDocument = isFamilyDocument;
            Create = new Creation.Document(this);
            if (isFamilyDocument)
            {
                FamilyCreate = new Creation.FamilyItemFactory(this);
            }
        }

        public bool IsFamilyDocument { get; }

        public View ActiveView { get; set; }

        public Creation.Document Create { get; }

        public Creation.FamilyItemFactory FamilyCreate { get; }

        internal bool IsModifiable { get; set; }

        internal IEnumerable<Element> Elements
        {
            get { return elements; }
        }

        public Element GetElement(ElementId id)
        {
            Element element;
            return id != null && elementsById.TryGetValue(id, out element) ? element : null;
        }

        internal ElementId Add(Element element)
        {
            ElementId id = new ElementId(elements.Count + 1);
            elements.Add(element);
            elementsById.Add(id, element);
            return id;
        }

        internal void CheckModifiable()
        {
            if (!IsModifiable)
            {
                throw new InvalidOperationException("The document is not modifiable: no transaction is started.");
            }
        }
    }

    public class Transaction : IDisposable
    {
        private readonly Document document;
        private bool started;

        public Transaction(Document document, string name)
        {
            this.document = document;
        }

        public void Start()
        {
            started = true;
            document.IsModifiable = true;
        }

        public void Commit()
        {
            Dispose();
        }

        /// <summary>
        /// Ending a transaction here only makes the document unmodifiable again. Elements created
        /// inside it stay even without Commit, unlike Revit, whose Dispose rolls back an
        /// uncommitted transaction.
        /// </summary>
        public void Dispose()
        {
            if (started)
            {
                started = false;
                document.IsModifiable = false;
            }
        }
    }
}
