// Stand-in for the Silverlight 2 plug-in's class library and XAML reader: what the project calls. No rendering.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public UIElement RootVisual { get; set; }

        /// <summary>
        /// When the package has no entry for the URI, GetEntry gives null and this stub throws a
        /// NullReferenceException, unlike Silverlight, which returns null; the content type is also
        /// dropped here.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(StreamResourceInfo zip, Uri part)
        {
            zip.Stream.Position = 0;
            var bytes = new MemoryStream();
            new ZipArchive(zip.Stream).GetEntry(part.OriginalString).Open().CopyTo(bytes);
            bytes.Position = 0;
            return new StreamResourceInfo(bytes, null);
        }

        protected void InitializeComponent() => Xaml.Load(this);
        internal void RaiseStartup() => Startup?.Invoke(this, new StartupEventArgs());
        internal void RaiseExit() => Exit?.Invoke(this, EventArgs.Empty);

        internal void Run(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception exception)
            {
                var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                UnhandledException?.Invoke(this, e);
                if (!e.Handled)
                {
                    throw;
                }
            }
        }
    }

    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class AssemblyPart
    {
        public Assembly Load(Stream assemblyStream) => Assembly.Load(new BinaryReader(assemblyStream).ReadBytes((int)assemblyStream.Length));
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
        internal virtual IEnumerable<UIElement> Elements() => new UIElement[0];
    }

    public class FrameworkElement : UIElement
    {
        internal List<PropertyInfo> Bindings = new List<PropertyInfo>();
        public string Name { get; set; }
        public object DataContext { get; set; }
        /// <summary>
        /// In this stub, {Binding} values are copied only when UpdateLayout is called, unlike
        /// Silverlight, where a binding follows its DataContext without it.
        /// </summary>
        public void UpdateLayout() => Bind(null);

        // {Binding}: the property takes the inherited DataContext.
        void Bind(object dataContext)
        {
            dataContext = DataContext ?? dataContext;
            Bindings.ForEach(p => p.SetValue(this, dataContext));
            foreach (FrameworkElement element in Elements())
            {
                element.Bind(dataContext);
            }
        }
    }

    static class Xaml
    {
        internal static void Load(object instance) =>
            Build(instance, XDocument.Load(instance.GetType().Assembly.GetManifestResourceStream(instance.GetType().Name + ".xaml")).Root, instance);

        static void Build(object element, XElement xaml, object instance)
        {
            foreach (XAttribute attribute in xaml.Attributes())
            {
                string name = attribute.Name.LocalName;
                var handler = element.GetType().GetEvent(name);
                var property = element.GetType().GetProperty(name);
                if (handler != null)
                {
                    handler.AddEventHandler(element, Delegate.CreateDelegate(handler.EventHandlerType, instance, attribute.Value));
                }
                else if (attribute.Value == "{Binding}")
                {
                    ((FrameworkElement)element).Bindings.Add(property);
                }
                else
                {
                    property?.SetValue(element, attribute.Value);
                }
                if (name == "Name")
                {
                    instance.GetType().GetField(attribute.Value, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(instance, element);
                }
            }
            foreach (XElement child in xaml.Elements().Where(c => !c.Name.LocalName.Contains('.')))
            {
                var created = (UIElement)Activator.CreateInstance(Type.GetType("System.Windows.Controls." + child.Name.LocalName));
                if (element is Panel panel)
                {
                    panel.Children.Add(created);
                }
                else
                {
                    ((UserControl)element).Content = created;
                }
                Build(created, child, instance);
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
        protected void InitializeComponent() => Xaml.Load(this);
        internal override IEnumerable<UIElement> Elements() => new[] { Content };
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
        internal override IEnumerable<UIElement> Elements() => Children;
    }

    public class StackPanel : Panel { }
    public class Grid : Panel { }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }
        public event RoutedEventHandler Click;
        internal void RaiseClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class DataGrid : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType) => Stream = stream;
        public Stream Stream { get; }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>
    /// Silverlight's Eval runs the string as script in the browser and returns its result; here
    /// nothing is run and nothing is returned.
    /// </summary>
    public class HtmlWindow
    {
        // To standard error, the page's error console.
        public void Eval(string code) => Console.Error.WriteLine(code);
    }
}

namespace System.Net
{
    public delegate void OpenReadCompletedEventHandler(object sender, OpenReadCompletedEventArgs e);

    public class OpenReadCompletedEventArgs : EventArgs
    {
        public Stream Result { get; internal set; }
    }

    public class WebClient
    {
        // The started XAP's folder, standing for its server.
        internal static string Folder;
        public event OpenReadCompletedEventHandler OpenReadCompleted;

        /// <summary>
        /// Silverlight's WebClient raises OpenReadCompleted after the call has returned and reports
        /// failures through the event's Error; this stub reads the file and raises the event before
        /// returning, and a missing file throws from the call itself.
        /// </summary>
        public void OpenReadAsync(Uri address) =>
            OpenReadCompleted?.Invoke(this, new OpenReadCompletedEventArgs { Result = File.OpenRead(Path.Combine(Folder, address.OriginalString)) });
    }
}

namespace System.Windows.Ink { class Stroke { } }
namespace System.Windows.Media.Animation { class Storyboard { } }
namespace System.Windows.Documents { class Run { } }
