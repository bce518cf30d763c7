// Stand-in for the maker's licensing code, which can't be had here. It grants no license, so
// LicenseManager.Validate throws LicenseException: the check stays in force and no key is made.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace C1.Win.C1Thesaurus
{
    /// <summary>
    /// Reports the assembly that created a licensed component.
    /// </summary>
    public interface ICallingAssemblyProvider
    {
        /// <summary>
        /// Returns the calling assembly.
        /// </summary>
        Assembly GetAssembly();
    }

    /// <summary>
    /// License provider of the component; it grants no license.
    /// </summary>
    public class ProviderInfo : LicenseProvider
    {
        /// <summary>
        /// Returns null: no license is granted.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return null;
        }

        /// <summary>
        /// Shows a plain About box with the component assembly's name and version.
        /// </summary>
        public static void ShowAboutDialog(Component component)
        {
            AssemblyName name = component.GetType().Assembly.GetName();
            MessageBox.Show(name.Name + " " + name.Version, "About");
        }
    }
}
