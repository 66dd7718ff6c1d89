/*
 * Builds a printable preview for binding. UpdateView gathers the pages of the given document
 * elements into a FixedDocument sized to the page layout. It also sets zoom, width, height and the
 * title for the view. The parameterless constructor goes through the same path with a red "Empty
 * View" text box on the A4s layout at zoom 70.
 */
using NNViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace CynoRel.Editor.PrinterInt
{
    public class PrintPreviewCtrlModel: ViewModel
    {
        public PrintPreviewCtrlModel()
        {
            // The placeholder is sized to the layout's MinSize, while the view takes its Width and
            // Height from Size.
            UpdateView(PageLayout.A4s, 70,new DocumentElement("Default", new TextBox()
                                            {
                                                    Text = "Empty View",
                                                    FontSize = 30,
                                                    Foreground = Brushes.Red,
                                                    VerticalContentAlignment = VerticalAlignment.Center,
                                                    VerticalAlignment = VerticalAlignment.Center,
                                                    HorizontalContentAlignment=HorizontalAlignment.Center,
                                                    HorizontalAlignment = HorizontalAlignment.Center,
                                                    Height = PageLayout.A4s.MinSize.Height,
                                                    Width = PageLayout.A4s.MinSize.Width,
                                                    Margin=new Thickness(10)
                                                },PageLayout.A4s));
        }

        public PrintPreviewCtrlModel(PageLayout pageLayout,double zoom,params DocumentElement[] documents)
        {
            UpdateView(pageLayout, zoom, documents);   
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            
        }

        public void UpdateView(PageLayout pageLayout, double zoom, params DocumentElement[] documents)
        {
            // Documents is cleared first, so the bound view drops old pages. When documents is
            // null it stays empty, and the previous zoom and size are kept.
            Documents = null;
            if (documents == null) return;
            ZoomView = zoom;
            Width = pageLayout.Size.Width;
            Height = pageLayout.Size.Height;
            ShowDocument(pageLayout, documents);
        }

        void ShowDocument(PageLayout pageLayout,params DocumentElement[] documents)
        {
            FixedDocument doc = new FixedDocument();
            // The paginator's page size comes from the layout, matching the Width and Height set
            // in UpdateView.
            doc.DocumentPaginator.PageSize = pageLayout.Size;
            foreach(var d in documents)
            {
                // Pages are added in array order, one per element.
                doc.Pages.Add(d.Page);
            }
            Documents = doc;
            // documents must hold at least one element, since First throws on an empty array.
            Title = documents.First().Title;
        }

        public double Width
        {
            get { return GetValue<double>("Width"); }
            set { SetValue<double>(value, "Width"); }
        }

        public double Height
        {
            get { return GetValue<double>("Height"); }
            set { SetValue<double>(value, "Height"); }
        }

        public double ZoomView
        {
            get { return GetValue<double>("ZoomView"); }
            set { SetValue<double>(value, "ZoomView"); }
        }

        public FixedDocument Documents
        {
            get { return GetValue<FixedDocument>("Documents"); }
            set { SetValue<FixedDocument>(value, "Documents"); }
        }

        public string Title
        {
            get { return GetValue<string>("Title"); }
            set { SetValue<string>(value, "Title"); }
        }
    }
}
