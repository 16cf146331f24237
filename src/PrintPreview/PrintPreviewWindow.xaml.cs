/*
 * Registers the given XPS stream in PackageStore under a unique pack URI so that XpsDocument can
 * resolve its parts, then shows its fixed document sequence. OnClosed closes the document,
 * unregisters the URI and closes the package.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Xps.Packaging;

namespace ZALLALIA.PrintPreview
{
    /// <summary>
    /// 打印预览: shows an XPS document given as a stream; the viewer's own print button prints it.
    /// </summary>
    public partial class PrintPreviewWindow : Window
    {
        private readonly Package package;
        /// <summary>
        /// Each window uses a fresh URI, so two open previews never collide in PackageStore.
        /// </summary>
        private readonly Uri packageUri = new Uri("pack://" + Guid.NewGuid().ToString("N") + ".xps");
        private readonly XpsDocument xpsDocument;

        public PrintPreviewWindow(Stream xps)
        {
            InitializeComponent();
            // The stream is rewound because callers hand it over right after writing it.
            xps.Position = 0;
            package = Package.Open(xps, FileMode.Open, FileAccess.Read);
            PackageStore.AddPackage(packageUri, package);
            xpsDocument = new XpsDocument(package, CompressionOption.Normal, packageUri.AbsoluteUri);
            viewer.Document = xpsDocument.GetFixedDocumentSequence();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            xpsDocument.Close();
            PackageStore.RemovePackage(packageUri);
            package.Close();
        }
    }
}
