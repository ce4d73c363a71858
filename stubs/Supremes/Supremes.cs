// Stand-in for the unserved package Supremes: parses HTML into elements and selects them by
// "tag" or "tag:containsOwn(text)". Only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Supremes.Nodes;

namespace Supremes.Nodes
{
    public class Element
    {
        internal Element(string tagName, Element parent)
        {
            TagName = tagName;
            Parent = parent;
        }

        public string TagName { get; }
        public Element Parent { get; }
        internal List<Element> ChildList { get; } = new List<Element>();
        internal List<string> OwnTexts { get; } = new List<string>();

        public string OwnText => string.Join(" ", OwnTexts);
        public string Text => string.Join(" ", new[] { OwnText }.Concat(ChildList.Select(c => c.Text)).Where(t => t.Length > 0));
        public Elements Children => new Elements(ChildList);
        public Elements SiblingElements => new Elements(Parent == null ? new List<Element>() : Parent.ChildList.Where(c => c != this));

        internal IEnumerable<Element> Descendants() => ChildList.SelectMany(c => new[] { c }.Concat(c.Descendants()));
    }

    public class Elements : List<Element>
    {
        public Elements(IEnumerable<Element> items) : base(items) { }

        public Element First => Count > 0 ? this[0] : null;
        public string Text => string.Join(" ", this.Select(e => e.Text));
    }

    public class Document : Element
    {
        internal Document() : base("#root", null) { }

        public Elements Select(string cssQuery)
        {
            var m = Regex.Match(cssQuery, @"^(\w+)(?::containsOwn\((.*)\))?$");
            var tag = m.Groups[1].Value;
            var text = m.Groups[2].Success ? m.Groups[2].Value : null;
            return new Elements(Descendants().Where(e =>
                string.Equals(e.TagName, tag, StringComparison.OrdinalIgnoreCase) &&
                (text == null || e.OwnText.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)));
        }
    }
}

namespace Supremes
{
    public static class Dcsoup
    {
        private static readonly HashSet<string> VoidTags = new HashSet<string> { "br", "img", "meta", "link", "input", "hr", "area", "base", "col", "source", "wbr" };

        public static Document Parse(string html)
        {
            var doc = new Document();
            Element current = doc;
            foreach (Match m in Regex.Matches(html, @"<(/?)([a-zA-Z][\w-]*)[^>]*?(/?)>|([^<]+)"))
            {
                if (m.Groups[4].Success)
                {
                    var text = System.Net.WebUtility.HtmlDecode(m.Groups[4].Value).Trim();
                    if (text.Length > 0)
                        current.OwnTexts.Add(text);
                    continue;
                }
                var tag = m.Groups[2].Value.ToLowerInvariant();
                if (m.Groups[1].Value == "/")
                {
                    var open = current;
                    while (open != null && open.TagName != tag)
                        open = open.Parent;
                    if (open?.Parent != null)
                        current = open.Parent;
                }
                else
                {
                    var element = new Element(tag, current);
                    current.ChildList.Add(element);
                    if (m.Groups[3].Value != "/" && !VoidTags.Contains(tag))
                        current = element;
                }
            }
            return doc;
        }
    }
}
