using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Xml.Linq;

namespace DynamicXap_CS
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Removes the previously loaded control so repeated clicks do not stack copies.
            panel1.Children.Clear();

            WebClient c = new WebClient();
            c.OpenReadCompleted += new OpenReadCompletedEventHandler(c_OpenReadCompleted);
            // path to your host XAP that contains the secondary XAPs in the same 
            // directory or change path below to account for subdirectories to XAPs
            c.OpenReadAsync(new Uri("DynamicXapDataGrid_CS.xap", UriKind.Relative)); 
        }

        /// <summary>
        /// e.Result is the downloaded XAP package; it is read again for the manifest and for each
        /// assembly part.
        /// </summary>
        void c_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            // load the manifest
            string manifest = new StreamReader(Application.GetResourceStream(new StreamResourceInfo(e.Result, null), new Uri("AppManifest.xaml", UriKind.Relative)).Stream).ReadToEnd();

            // get the file list from the manifest
            XElement deploy = XDocument.Parse(manifest).Root;

            // select all file names
            List<XElement> parts = (from assemblyParts in deploy.Elements().Elements()
                                    select assemblyParts).ToList();
            Assembly currentAssembly = null;

            // start process the secondary assemblies now
            foreach (XElement xe in parts)
            {
                string source = xe.Attribute("Source").Value;
                AssemblyPart asmPart = new AssemblyPart();
                StreamResourceInfo streamInfo = Application.GetResourceStream(new StreamResourceInfo(e.Result, "application/binary"), new Uri(source, UriKind.Relative));

                // if this is the assembly you called out in your UserControl, store it for usage
                if (source == "DynamicXapDataGrid_CS.dll") // your called out class
                {
                    currentAssembly = asmPart.Load(streamInfo.Stream);
                }
                else
                {
                    // Dependencies are loaded too, without keeping a reference, so types in the
                    // main assembly can resolve them.
                    asmPart.Load(streamInfo.Stream);
                }
            }

            // this code block is to demonstrate passing data callout to the dynamic xap
            // if you call out another type you may need to create another class to pass
            // this example is very focused with the caller and the secondary xap must work
            // consistently with that same code.  not what you would do in general applications.
            panel1.DataContext = FakeData.GetCustomers(LastNameSearch.Text);

            // Runs after the loop so every part is loaded first. The name must be
            // namespace-qualified, and a result that is not a UIElement becomes null through "as".
            UIElement myControl = currentAssembly.CreateInstance("DynamicXapDataGrid_CS.Page") as UIElement;
            panel1.Children.Add(myControl);
            // Forces a layout pass so the new control is measured and arranged right away.
            panel1.UpdateLayout();
        }
    }
}
