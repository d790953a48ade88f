// Stand-in of the CAD platform's .NET API and of the host that loads an add-in: only what the add-in
// calls, and a Main that loads it, runs it, hands typed key-ins to its key-in table and unloads it.
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Bentley.MstnPlatformNET
    {
    public class AddInAttribute : Attribute { public string MdlTaskID { get; set; } }
    public class ReloadEventArgs : EventArgs { }
    public class UnloadedEventArgs : EventArgs { }
    public class UnloadingEventArgs : EventArgs { }
    public delegate void ReloadEventHandler(AddIn sender, ReloadEventArgs eventArgs);
    public delegate void UnloadedEventHandler(AddIn sender, UnloadedEventArgs eventArgs);

    public abstract class AddIn
        {
        protected AddIn(IntPtr mdlDesc) { }
        protected abstract int Run(string[] commandLine);
        protected virtual void OnUnloading(UnloadingEventArgs eventArgs) { }
        public event ReloadEventHandler ReloadEvent;
        public event UnloadedEventHandler UnloadedEvent;

        /// <summary> Plays the host: args[0] is the add-in assembly, the rest its command line. </summary>
        public static int Main(string[] args)
            {
            Assembly assembly = Assembly.LoadFrom(args[0]);
            Type type = assembly.GetTypes().First(t => t.IsDefined(typeof(AddInAttribute), false));
            AddIn addIn = (AddIn)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { IntPtr.Zero }, null);
            int status = addIn.Run(args.Skip(1).ToArray());
            XDocument table = XDocument.Load(assembly.GetManifestResourceStream("CommandTable.xml"));
            string line;
            while ((line = Console.ReadLine()) != null)
                {
                XElement handler = table.Descendants("KeyinHandler").FirstOrDefault(h => line.StartsWith((string)h.Attribute("Keyin"), StringComparison.OrdinalIgnoreCase));
                if (handler == null)
                    {
                    Console.WriteLine("Unknown key-in: " + line);
                    continue;
                    }
                string function = (string)handler.Attribute("Function");
                int dot = function.LastIndexOf('.');
                MethodInfo method = assembly.GetType(function.Substring(0, dot)).GetMethod(function.Substring(dot + 1), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                ((Action<string>)Delegate.CreateDelegate(typeof(Action<string>), method))(line.Substring(((string)handler.Attribute("Keyin")).Length).Trim());
                }
            addIn.OnUnloading(new UnloadingEventArgs());
            addIn.UnloadedEvent?.Invoke(addIn, new UnloadedEventArgs());
            return status;
            }
        }
    }
