namespace TransitionCommon
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Resources;
    using System.Xml.Linq;
    using Infusion.Silverlight.Controls;

    /// <summary>
    /// The resource package's metadata (XML/MetaData.xml).
    /// </summary>
    public class MetaData
    {
        public string FontFamily { get; set; }
    }

    /// <summary>
    /// Reads the resource package (a ZIP) and hands out its parts.
    /// </summary>
    public static class ConfigManager
    {
        public static StreamResourceInfo ResourceZIP { get; private set; }

        public static MetaData MetaData { get; private set; }

        public static double ProgressPercentage { get; private set; }

        public static bool Loaded { get; private set; }

        /// <summary>
        /// Downloads the resource package from uri, relative to the XAP's address.
        /// </summary>
        /// <param name="uri">Address of the resource package.</param>
        public static void LoadZIPResource(string uri)
        {
            WebClient client = new WebClient();
            client.DownloadProgressChanged += (sender, e) => ProgressPercentage = e.ProgressPercentage;
            client.OpenReadCompleted += (sender, e) => ReadCompleted(e.Result);
            client.OpenReadAsync(new Uri(Application.Current.Host.Source, uri));
        }

        /// <summary>
        /// Keeps the resource package and reads its metadata and strings.
        /// </summary>
        /// <param name="stream">The resource package.</param>
        public static void ReadCompleted(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            ResourceZIP = new StreamResourceInfo(copy, "application/zip");

            MetaData = new MetaData { FontFamily = (string)ReadXML("MetaData").Attribute("FontFamily") };
            FontManager.FontFamily = new FontFamily(MetaData.FontFamily);
            LibraryStringManager.Strings = ReadXML("Strings").Elements("String").ToDictionary(s => (string)s.Attribute("Name"), s => s.Value);

            ProgressPercentage = 100;
            Loaded = true;
        }

        public static string GetXMLURI(string name)
        {
            return "XML/" + name + ".xml";
        }

        public static BitmapImage GetIcon(string path)
        {
            BitmapImage image = new BitmapImage();
            image.SetSource(Application.GetResourceStream(ResourceZIP, new Uri(path, UriKind.Relative)).Stream);
            return image;
        }

        /// <summary>
        /// The root element of XML/name.xml in the resource package.
        /// </summary>
        internal static XElement ReadXML(string name)
        {
            return XDocument.Load(Application.GetResourceStream(ResourceZIP, new Uri(GetXMLURI(name), UriKind.Relative)).Stream).Root;
        }
    }

    /// <summary>
    /// The strings of the resource package (XML/Strings.xml).
    /// </summary>
    public static class LibraryStringManager
    {
        internal static Dictionary<string, string> Strings { get; set; }

        public static string GetStringByName(string name)
        {
            return Strings[name];
        }
    }
}
