// A stand-in for the Windows Forms designer, which is not available here: it does the designer's
// part for the library's design-time jobs and no more. It loads a Form into a DesignSurface, makes
// a few controls, an SLResizer and an SLSizePos through the designer host, invokes the designer
// verb named on its command line and prints the resizer's entries.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Draterio.Windows.Forms.SizeLib.v3;

namespace DesignHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string verb = args.Length > 0 ? string.Join(" ", args) : "Resize Wizard";
            using (DesignSurface surface = new DesignSurface())
            {
                SLResizer resizer = Load(surface);
                if (!Invoke(surface, verb))
                {
                    Console.Error.WriteLine("No designer verb \"" + verb + "\".");
                    return 1;
                }
                foreach (SLControl entry in resizer.Controls)
                {
                    Console.WriteLine(entry.Control.Name + " Resize=" + entry.Resize);
                }
            }
            return 0;
        }

        /// <summary>
        /// Sets the design-time licence context, as a designer does, and loads the form with its
        /// controls and the two components. Returns the resizer.
        /// </summary>
        public static SLResizer Load(DesignSurface surface)
        {
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            surface.BeginLoad(typeof(Form));
            IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            Form form = (Form)host.RootComponent;
            Button button = (Button)Create(host, typeof(Button), "button1");
            TextBox text = (TextBox)Create(host, typeof(TextBox), "textBox1");
            TabControl tabs = (TabControl)Create(host, typeof(TabControl), "tabControl1");
            TabPage page = (TabPage)Create(host, typeof(TabPage), "tabPage1");
            Label label = (Label)Create(host, typeof(Label), "label1");
            text.Top = 40;
            tabs.Top = 80;
            page.Controls.Add(label);
            tabs.TabPages.Add(page);
            form.Controls.AddRange(new Control[] { button, text, tabs });
            SLResizer resizer = (SLResizer)host.CreateComponent(typeof(SLResizer), "slResizer1");
            host.CreateComponent(typeof(SLSizePos), "slSizePos1");
            return resizer;
        }

        /// <summary>
        /// Makes a control through the host and gives it its site's name, as the designer does.
        /// </summary>
        private static Control Create(IDesignerHost host, Type type, string name)
        {
            Control control = (Control)host.CreateComponent(type, name);
            control.Name = name;
            return control;
        }

        /// <summary>
        /// Invokes the first verb with this text that a component's designer offers.
        /// </summary>
        public static bool Invoke(DesignSurface surface, string verb)
        {
            IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            foreach (IComponent component in host.Container.Components)
            {
                IDesigner designer = host.GetDesigner(component);
                foreach (DesignerVerb designerVerb in designer.Verbs)
                {
                    if (designerVerb.Text == verb)
                    {
                        designerVerb.Invoke();
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
