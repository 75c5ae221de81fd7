/*
 * Finds the embedded resource in this assembly whose name ends with the given file name and loads
 * it as a Unity AssetBundle.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Shared
{
    internal class AssetBundleHelper
    {
        public static AssetBundle GetAssetBundleFromResources(string fileName)
        {
            var execAssembly = Assembly.GetExecutingAssembly();
            var files = execAssembly.GetManifestResourceNames();
            // Single throws unless exactly one resource name has this suffix.
            var bundlePath = files.Single(str => str.EndsWith(fileName)); // bundle name should be 'moregates'

            AssetBundle assets;

            using (Stream stream = execAssembly.GetManifestResourceStream(bundlePath))
            {
                assets = AssetBundle.LoadFromStream(stream);
            }

            return assets;
        }
    }
}
