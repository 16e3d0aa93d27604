// Stand-in for the AvalonDock docking library (not served by any registry): the serializer
// MainWindow uses to save and restore the layout.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    /// <summary>
    /// Saves every anchorable's ContentId, Title, IsVisible and IsSelected as XML, and applies them
    /// back by ContentId.
    /// </summary>
    public class XmlLayoutSerializer
    {
        private readonly DockingManager _Manager;

        public XmlLayoutSerializer(DockingManager Manager)
        {
            _Manager = Manager;
        }

        public void Serialize(TextWriter Writer)
        {
            XElement root = new XElement("LayoutRoot",
                _Manager.Layout.Descendents().OfType<LayoutAnchorable>().Select(a => new XElement("LayoutAnchorable",
                    new XAttribute("ContentId", a.ContentId ?? ""),
                    new XAttribute("Title", a.Title ?? ""),
                    new XAttribute("IsVisible", a.IsVisible),
                    new XAttribute("IsSelected", a.IsSelected))));
            new XDocument(root).Save(Writer);
        }

        public void Deserialize(TextReader Reader)
        {
            XDocument document = XDocument.Load(Reader);
            foreach (XElement element in document.Root.Elements("LayoutAnchorable"))
            {
                LayoutAnchorable anchorable = _Manager.Layout.Descendents().OfType<LayoutAnchorable>()
                    .FirstOrDefault(a => a.ContentId == (string)element.Attribute("ContentId"));
                if (anchorable == null) continue;
                anchorable.Title = (string)element.Attribute("Title");
                anchorable.IsVisible = (bool)element.Attribute("IsVisible");
                anchorable.IsSelected = (bool)element.Attribute("IsSelected");
            }
            _Manager.ShowLayout();
        }
    }
}
