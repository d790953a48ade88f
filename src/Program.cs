#region Namespaces
using System;
using System.Runtime.InteropServices;

using Bentley.MstnPlatformNET;
using BM = Bentley.MstnPlatformNET;
#endregion

namespace VersionPopup
    {
    #region AddIn class

    /// <summary> Provide full addin support within #CustomPlatform. </summary>
    /// <remarks>
    /// An "AddIn" has the "AddInAttribute" custom attribute applied.
    ///     It must be public in order for the platform add-in discovery process to find it.
    ///     It must have a nested scope that is a class which inherits from the .NET ManagedAddIn class.
    /// </remarks>
    [AddIn (MdlTaskID = "VersionPopup")]
    internal sealed class Program : AddIn
        {
        public string versionText = string.Empty;
        #region Constructor & Destructor

        /// <summary> In C# the addin constructor MUST be marked PRIVATE. </summary>
        /// <remarks> We strongly recommend putting as little inside the addin constructor as possible. The prefered location for the initialization code is the Run() method. </remarks>
        private Program(System.IntPtr mdlDesc) : base(mdlDesc)
            {
            // Stores the instance in the static field so key-in commands can reach the add-in
            // without a reference passed to them.
            Addin = this;
            }
  
        #endregion
        #region Run

        /// <summary> Called once manually after the addin has been discovered, and again each time the addin has been previously unloaded and is being reloaded. </summary>
        protected override int Run(String[] commandLine)
            {
            // Handlers are added on each Run, and Run is called again after every reload, so they
            // are not removed here.
            ReloadEvent +=  new ReloadEventHandler(VersionPopup_ReloadEvent);
            UnloadedEvent += new UnloadedEventHandler(VersionPopup_UnloadedEvent);
            return 0;
            }
        private void VersionPopup_ReloadEvent(AddIn sender, ReloadEventArgs eventArgs) { }
        private void VersionPopup_UnloadedEvent(AddIn sender, UnloadedEventArgs eventArgs) { }

        #endregion
        #region OnUnloading

        /// <summary> Override OnUnloading; passes the event on to the base class. </summary>
        protected override void OnUnloading (UnloadingEventArgs eventArgs)
            {
            // the base class doesn't do anything with this event - but remain in the habit of calling base class methods
            base.OnUnloading (eventArgs);
            }
        #endregion
    
        /// <summary> The singleton Addin object </summary>
        public static Program Addin = null;
        }

    #endregion
    #region Keyin command toolkit

    /// <summary> Provide command access - when needed </summary>
    /// <remarks>
    /// This is an old fashioned VB/"C" style command line mechanism that can be used
    /// to execute commands and macros.  Great for GUI automation or quick and dirty
    /// configuration.
    /// </remarks>
    internal class KeyinCommands
        {
        /// <summary>
        /// Ignores the key-in argument text. A missing version file throws from ReadAllText.
        /// </summary>
        public static void Dialog(String unparsed)  
            {
            string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Lower-cases the whole directory, then strips this relative folder so the file is
            // looked for higher in the tree. The match is case-sensitive on a lowered string, and
            // "version.txt" is joined to what is left with a separator. For example,
            // "C:\Config\Organization-Civil\Peltelin\MdlApps\" becomes "c:\config\version.txt". If
            // the folder text is absent, the file is looked for in the install directory itself.
            string path = System.IO.Path.Combine(dir.ToLower().Replace(@"organization-civil\peltelin\mdlapps", string.Empty), "version.txt");

            // Read the contents of version.txt into a string  
            string version = System.IO.File.ReadAllText(path);

            System.Windows.Forms.MessageBox.Show(version);

            }
        }
    #endregion
    }
