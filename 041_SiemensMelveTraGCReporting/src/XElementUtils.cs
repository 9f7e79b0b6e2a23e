/*
 * Fills a XAML flow-document template in place from an object graph. TemplateEval.Evaluate strips
 * the shebang, inlines "@@@name" reference paragraphs and folds "@@name" … "@@" marker paragraphs
 * into unnamespaced group elements. It then replaces "@expr" text tokens with values read by
 * reflection and finally unwraps the groups. During the walk a stack of ContextData frames keeps
 * the current data object on top; groups and table rows push one frame per item and pop it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Reflection;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Reporting
{
    public static class NS
    {
        public static XNamespace WPF = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
    }

    public static class XExtensions
    {
        /// <summary>
        /// Returns node1 through node2 in sibling order; node2 must follow node1 under the same
        /// parent, or the walk passes the last sibling and fails on null.
        /// </summary>
        public static List<XNode> Range(XNode node1, XNode node2)
        {
            var nodes = new List<XNode>();
            if (node1.Parent != node2.Parent) throw new Exception("Unbalanced Groups");
            nodes.Add(node1);
            while (nodes.Last() != node2) nodes.Add(nodes.Last().NextNode);
            return nodes;
        }

        public static string GroupName(this XElement e)
        {
            return (string)e.Attribute("name");
        }

        /// <summary>
        /// Adding a parented element clones it, so each AddBeforeSelf inserts a fresh copy before e
        /// and the list is in document order: n = 3 gives [copy1, copy2, e]. With n = 0 the
        /// template is removed, so an empty collection renders nothing.
        /// </summary>
        public static List<XNode> GetInstances(this XElement e, int n)
        {
            if (n == 0)
            {
                e.Remove();
                return new List<XNode>();
            }
            var l = new List<XNode>();
            for (var i = n - 1; i > 0; i--)
            {
                e.AddBeforeSelf(e);
                l.Add(e.PreviousNode);
            }
            l.Add(e);
            return l;
        }

        public static void PrettyPrint(this XElement e)
        {
            Console.WriteLine(e.ToString());
            Console.WriteLine("--------------");
        }
        class GroupPara
        {
            public XElement Para;
            public string GroupName;


        }

        public static void FlatToGroup(this XElement e)
        {
            var stack = new Stack<GroupPara>();
            var regex = new Regex("@@(\\S*)");

            var paragraphs = e.Descendants(NS.WPF + "Paragraph").ToList();

            foreach (var para in paragraphs)
            {
                // "@@@ref" paragraphs that ResolveReferences could not replace are skipped, so only
                // group markers are matched here.
                var m = regex.Match(para.Value);
                if (m.Success && !m.Groups[1].Value.StartsWith("@"))
                {
                    var groupName = m.Groups[1].Value;
                    if (groupName != "")
                        stack.Push(new GroupPara() { Para = para, GroupName = groupName });
                    else
                    {
                        var p = stack.Pop();
                        var paragraph1 = p.Para;
                        var paragraph2 = para;
                        var nodes = Range(paragraph1, paragraph2);
                        nodes.RemoveAt(nodes.Count - 1);
                        foreach (XElement pn in nodes)
                            pn.Remove();
                        nodes.RemoveAt(0);

                        var xElement = new XElement("group", new object[] { nodes, new XAttribute("name", p.GroupName) });
                        paragraph2.ReplaceWith(xElement);
                    }
                }
            }
        }

        public static void RemoveGroupElements(this XElement e)
        {
            foreach (var child in e.Elements().ToList())
                child.RemoveGroupElements();

            if (e.Name == "group") // we don't want to replicate a group element
            {
                var nodes = e.Nodes();
                e.ReplaceWith(nodes);
            }
        }

        public static void test1()
        {
            var g = new GroupPara();
            g.Para = null;
            g.GroupName = "";
        }

        public static void ResolveReferences(this XElement e)
        {
            var regex = new Regex("@@@(\\S+)");
            var paragraphs = e.Descendants(NS.WPF + "Paragraph").ToList();

            foreach (var paragraph in paragraphs)
            {
                var m = regex.Match(paragraph.Value);
                if (m.Success)
                {
                    var refName = m.Groups[1].Value;
                    var re = TemplateProcessing.ResolveReference(e, refName);
                    if (re != null)
                    {
                        re.ResolveReferences();
                        paragraph.ReplaceWith(re.Elements());
                    }
                }
            }
        }

        static Regex regex = new Regex("@([\\w._]+(\\([^)]*\\))?)");
        public static void ResolveVariables(this XText e, Stack<ContextData> context)
        {
            if (!regex.Match(e.Value).Success) return;

            // A null value becomes empty, and an unresolved one comes back as "@expr" so it stays
            // visible; "Sum: @Total" with Total = 12 gives "Sum: 12".
            var r = regex.Replace(e.Value, _ => {
                var result = Evaluate(context, e, _.Groups[1].Value, null);
                return result != null ? result.ToString() : "";
            });
            e.Value = r;
        }

        /// <summary>
        /// Stack.First is the top, so expr resolves on the innermost item; Nil gives defaultValue
        /// if set, else "@" + expr. A resolved value may then be converted by an instance
        /// TemplateEval(XText) on its own type or, failing that, by a public static
        /// TemplateEval(type, XNode) on TemplateProcessing, each given the text node.
        /// </summary>
        public static object Evaluate(Stack<ContextData> context, XText xtext, string expr, object defaultValue)
        {
            var data = context.First().Data;

            // dotnet reflection
            var d = data.Eval(expr);
            if (d is Nil)
            {
                if (defaultValue != null) { return defaultValue; }
                else { return "@" + expr; }
            }
            data = d;

            if (data != null)
            {
                var mi = data.GetType().GetMethod("TemplateEval");
                if (mi != null)
                {
                    data = mi.Invoke(data, new object[] { xtext });
                }
                else
                {
                    var mi2 = typeof(TemplateProcessing).GetMethod("TemplateEval", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.IgnoreCase, null, new Type[] { data.GetType(), typeof(XNode) }, null);
                    if (mi2 != null)
                        data = mi2.Invoke(data, new object[] { data, xtext });
                }
            }

            return data;
        }
            
    }


    public static class Tracer
    {
        /// <summary>
        /// Stacks enumerate top first, so reversing prints the path root first, e.g. "Group? Lines
        /// :Invoice.Orders0".
        /// </summary>
        public static void Trace(string msg, Stack<ContextData> context)
        {
            var stack = (from cd in context.Reverse()
                         select cd.DataName).ToArray();

            var m = String.Format("{0}:{1}", msg, String.Join(".", stack));
            System.Diagnostics.Trace.WriteLine(m);
        }
    }

    public class ContextData
    {
        public object Data;
        public string DataName;
    }

    public class TemplateEval
    {
        /// <summary>
        /// References are inlined before grouping so their markers get grouped, groups must exist
        /// before the walk repeats them, and the wrappers are removed last so only template
        /// elements reach XAML parsing.
        /// </summary>
        public void Evaluate(XElement doc, object data, string data_name)
        {
            doc.RemoveShebang();
            doc.ResolveReferences();
            doc.FlatToGroup();
            if (data is System.Collections.IEnumerable)
            {
                // The root's child elements are still parented when added, so they are cloned into
                // one group named "MyObjectList" and the originals removed; the data is wrapped in
                // ObjectListContainer and evaluated under that name.
                var g = new XElement("group", new object[] { doc.Elements(), new XAttribute("name", "MyObjectList") });
                doc.RemoveNodes();
                doc.Add(g);

                data = new ObjectListContainer<object>(data);
            }

            var context = new Stack<ContextData>();
            context.Push(new ContextData() { Data = data, DataName = data_name });
            ProcessVariables(doc, context);
            doc.RemoveGroupElements();
        }

        /// <summary>
        /// A group name is evaluated on the top context; Nil is traced and treated as empty, which
        /// removes the group. An IList yields one copy per item and any other value one copy, each
        /// processed under its own frame named group name plus index, e.g. Orders0, Orders1. Image
        /// subtrees are skipped.
        /// </summary>
        void ProcessVariables(XNode node, Stack<ContextData> context)
        {
            if (node is XText)
            {
                ((XText)node).ResolveVariables(context);
                return;
            }

            var xelem = (XElement)node;

            if (xelem.Name == "group")
            {
                object data = context.First().Data.Eval(xelem.GroupName());

                if (data is Nil) Tracer.Trace("Group? " + xelem.GroupName() + "  ", context);

                var items = data is Nil ? new object[] { } : data;

                if (items is System.Collections.IEnumerable && GroupContainsOnlyTable(context, xelem))
                {
                    context.Push(new ContextData() { Data = items, DataName = xelem.GroupName() });
                    HandleTable(xelem.Element(NS.WPF + "Table"), context);
                    return;
                }

                System.Collections.IList l = null;
                if (items is System.Collections.IList)
                    l = (System.Collections.IList)items;
                else
                    l = new List<Object>() { items };

                var instances = xelem.GetInstances(l.Count);
                int index = 0;
                foreach (XElement instance in instances)
                {
                    context.Push(new ContextData() { Data = l[index], DataName = xelem.GroupName() + index });
                    foreach (var e in instance.Nodes().ToArray())
                        ProcessVariables(e, context);

                    context.Pop();
                    index++;
                }
            }

            else if (xelem.Name == "Image")
            {
                Console.WriteLine("Image");
                return;
            }

            else
            {
                foreach (var e in xelem.Nodes().ToArray())
                    ProcessVariables(e, context);
            }
        }

        bool GroupContainsOnlyTable(Stack<ContextData> context, XElement xelem)
        {
            var elements = xelem.Elements();
            return elements.Count() == 1 && elements.First().Name == NS.WPF + "Table";
        }

        /// <summary>
        /// Pops the frame pushed by the caller and uses it as the collection. Row 0 is the header
        /// and is left as is, row 1 is the template, and an optional row 2 is the alternate for odd
        /// indexes, so at least two rows are needed. Three items append template, alternate and
        /// template clones, each resolved against its own item; the templates are then removed.
        /// </summary>
        void HandleTable(XElement table, Stack<ContextData> context)
        {

            var cd = context.Pop();
            var items = (System.Collections.IEnumerable)cd.Data;
            var name = cd.DataName;

            var trg = table.Element(NS.WPF + "TableRowGroup");

            var rows = trg.Elements(NS.WPF + "TableRow").ToList();
            var headerRow = rows[0];
            var rowTemplate = rows[1];
            var rowTemplateAlt = rows.Count > 2 ? rows[2] : null;

            int index = 0;
            foreach (var elem in items)
            {
                context.Push(new ContextData() { Data = elem, DataName = name });
                var r = rowTemplateAlt != null && index % 2 == 1 ? rowTemplateAlt : rowTemplate;

                trg.Add(r);
                var tableRow = trg.LastNode as XElement;
                foreach (var xtext in tableRow.DescendantNodes().OfType<XText>())
                    xtext.ResolveVariables(context);

                context.Pop();

                index++;
            }

            if (rowTemplate != null) rowTemplate.Remove();
            if (rowTemplateAlt != null) rowTemplateAlt.Remove();
        }

        void HandleImage(XElement xelem, Stack<ContextData> context)
        {
            
        }
    }
}
