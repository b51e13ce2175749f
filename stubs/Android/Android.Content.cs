// Stand-in of Mono.Android's Android.Content namespaces: a context is the app's, its package and
// resources those beside the app's assembly.
using System;
using System.Linq;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        public abstract PackageManager PackageManager { get; }

        public abstract string PackageName { get; }

        public abstract Resources Resources { get; }

        public abstract Java.Lang.Object GetSystemService(string name);

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        /// <summary>As an Intent for the type: the host creates the activity after the caller's work on the UI thread.</summary>
        public void StartActivity(Type type)
        {
            Ui.Avvia(type);
        }
    }

    public class ContextWrapper : Context
    {
        public override PackageManager PackageManager
        {
            get { return new PackageManager(Pacchetto.Di(this)); }
        }

        public override string PackageName
        {
            get { return Pacchetto.Di(this).Nome; }
        }

        public override Resources Resources
        {
            get { return new Resources(Pacchetto.Di(this)); }
        }

        public override Java.Lang.Object GetSystemService(string name)
        {
            // Only the input-method service exists here, and every other name gives null, whereas
            // Android returns the matching system service.
            return name == InputMethodService ? new Android.Views.InputMethods.InputMethodManager() : null;
        }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();

        void Dismiss();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    public class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo(string versionName)
        {
            VersionName = versionName;
        }

        public string VersionName { get; private set; }
    }

    /// <summary>Reads the app's AndroidManifest.xml: its version, and the permissions it declares, which count as granted.</summary>
    public class PackageManager : Java.Lang.Object
    {
        readonly Pacchetto pacchetto;

        internal PackageManager(Pacchetto pacchetto)
        {
            this.pacchetto = pacchetto;
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Only the app's own package is known here, while Android would also give the info of
            // any other installed package.
            if (packageName != pacchetto.Nome)
            {
                throw new NameNotFoundException(packageName);
            }
            return new PackageInfo(pacchetto.Attributo(pacchetto.Manifest.Root, "versionName"));
        }

        public Permission CheckPermission(string permName, string pkgName)
        {
            var dichiarata = pacchetto.Manifest.Root.Elements("uses-permission")
                .Any(e => pacchetto.Attributo(e, "name") == permName);
            return pkgName == pacchetto.Nome && dichiarata ? Permission.Granted : Permission.Denied;
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name)
                : base(name)
            {
            }
        }
    }
}
