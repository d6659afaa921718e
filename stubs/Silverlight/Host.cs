// Stand-in for the Silverlight 2 plug-in: starts a XAP, prints its screen as text, takes typed lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Xml.Linq;

static class Host
{
    static void Main(string[] args)
    {
        WebClient.Folder = Path.GetDirectoryName(args[0]);
        var xap = new StreamResourceInfo(File.OpenRead(args[0]), null);
        XElement manifest = XDocument.Load(Application.GetResourceStream(xap, new Uri("AppManifest.xaml", UriKind.Relative)).Stream).Root;
        var entryPoint = new Uri(manifest.Attribute("EntryPointAssembly").Value + ".dll", UriKind.Relative);
        var app = (Application)new AssemblyPart().Load(Application.GetResourceStream(xap, entryPoint).Stream).CreateInstance(manifest.Attribute("EntryPointType").Value);
        app.Run(app.RaiseStartup);
        for (string line = ""; line != null; line = Console.ReadLine())
        {
            string[] typed = line.Split('=', 2);
            foreach (TextBox box in Elements(app.RootVisual).OfType<TextBox>().Where(t => t.Name == typed[0] && typed.Length == 2))
            {
                box.Text = typed[1];
            }
            foreach (Button button in Elements(app.RootVisual).OfType<Button>().Where(b => line == "click " + b.Content).ToList())
            {
                app.Run(button.RaiseClick);
            }
            Print(app.RootVisual, "");
        }
        app.RaiseExit();
    }

    static IEnumerable<UIElement> Elements(UIElement element) => element.Elements().SelectMany(Elements).Prepend(element);

    // Type, x:Name, a TextBox's text or a Button's content; a DataGrid's items below.
    static void Print(UIElement element, string indent)
    {
        var shown = new[] { element.GetType().Name, ((FrameworkElement)element).Name, (element as TextBox)?.Text, (element as Button)?.Content };
        Console.WriteLine(indent + string.Join(" ", shown.Where(s => $"{s}" != "")));
        foreach (object item in (element as DataGrid)?.ItemsSource ?? new object[0])
        {
            Console.WriteLine(indent + "  | " + string.Join(" | ", item.GetType().GetProperties().Select(p => p.GetValue(item))) + " |");
        }
        foreach (UIElement child in element.Elements())
        {
            Print(child, indent + "  ");
        }
    }
}
