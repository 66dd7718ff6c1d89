/*
 * Turns stored XAML text into live WPF elements and shows them on print-preview pages.
 * WPFScriptToView wraps one layout record: it decodes the record's UTF-8 XAML and its
 * binary-serialized image list, loads XAML with XamlReader, and on NewLayout writes the text and
 * images back into the record, tracking unsaved changes against the last stored text.
 * SkinEditorViewModel drives it from its idle handler: whenever its own WPFScript differs from the
 * wrapper's, it rebuilds the editing view and the preview, then refreshes the save command.
 * DocumentElement places an element on a FixedPage sized by a PageLayout, whose presets turn
 * centimetre sizes and margins into device-independent units scaled by the screen's DPI factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CynoRel.Script
{
    /// <summary>
    /// Loading a script through GetView also makes it the current WPFScript, so viewing an edited
    /// script is what marks the record as changed.
    /// </summary>
    public class WPFScriptToView : IWPFScript
    {
        private ISkinLayoutItem _skinLayout;
        /// <summary>
        /// Baseline for HasChanged, set at construction and again by NewLayout.
        /// </summary>
        private string _storedWPFScript = string.Empty;

        /// <summary>
        /// Starts with the placeholder grid and no images, and leaves the layout record unset, so
        /// Name and NewLayout need the constructor that takes a record.
        /// </summary>
        public WPFScriptToView()
        {
            WPFScript = Empty();
            Imageitems = new System.Collections.ObjectModel.ObservableCollection<ImageItem>();
        }

        public WPFScriptToView(ISkinLayoutItem skin): this()
        {
            // Without a record, a fresh DataTempladeDto takes its place and the placeholder script
            // stays, so NewLayout still has a record to fill.
            if (skin == null)
            {
                _skinLayout = new DataTempladeDto();
            }
            else
            {
                _skinLayout = skin;
                // The record's bytes are read as UTF-8, the same encoding NewLayout writes.
                WPFScript = System.Text.Encoding.UTF8.GetString(_skinLayout.WPFBytes);
                // A missing, empty or unreadable image blob deserializes to null, which keeps the
                // empty collection set by the parameterless constructor.
                if (ByteArrayToObject<ImageItem[]>(skin.ImageBytes) != null)
                {
                    Imageitems = new System.Collections.ObjectModel.ObservableCollection<ImageItem>(ByteArrayToObject<ImageItem[]>(skin.ImageBytes));
                }
            }
            // The loaded text becomes the baseline, so a newly opened record reports no change.
            _storedWPFScript = WPFScript;

        }

        public bool HasChanged => !WPFScript.Equals(_storedWPFScript);

        /// <summary>
        /// The loaded root must be a FrameworkElement, because its DataContext is set without a
        /// null check.
        /// </summary>
        public FrameworkElement GetView(string wpfScript, object dataContext)
        {
            var view = GetView(wpfScript) as FrameworkElement;
            view.DataContext = dataContext;

            return view;
        }

        /// <summary>
        /// An empty argument reloads the current WPFScript. A parse failure stores its message in
        /// Error and is rethrown, wrapped, with that same message. By then WPFScript already holds
        /// the failing text, because GetBytes runs before XamlReader parses.
        /// </summary>
        public UIElement GetView(string wpfScript)
        {
            Error = string.Empty;
            // Cleared first, so a failed load leaves UIElement null rather than holding the
            // previous element.
            UIElement = null;

            try
            {
                if (string.IsNullOrEmpty(wpfScript))
                {
                    wpfScript = WPFScript;
                }
                UIElement = System.Windows.Markup.XamlReader.Load(new System.IO.MemoryStream(GetBytes(wpfScript))) as UIElement;
            }
            catch (Exception ex)
            {
                throw new Exception(Error = ex.Message, ex);
            }
            return UIElement;
        }

        /// <summary>
        /// Returns null instead of throwing. A load failure lands in the catch, which puts the
        /// thrown message ahead of the Error that GetView set. A null model leaves the DataContext
        /// as the XAML loaded it.
        /// </summary>
        public UIElement SetControl<T>(T model)
        {
            try
            {
                if (GetView(WPFScript) == null || !string.IsNullOrEmpty(Error))
                {
                    return null;
                }

                // A root that isn't a FrameworkElement becomes null here, and setting a model on
                // it then ends in the catch.
                FrameworkElement element = UIElement as FrameworkElement;
                if (model != null)
                {
                    element.DataContext = model;
                }

                return element;
            }
            catch (Exception ex)
            {
                Error = ex.Message + "\n " + Error;
            }

            return null;
        }

        public UIElement GetView(byte[] bytes) => GetView(System.Text.Encoding.UTF8.GetString(bytes));

        /// <summary>
        /// Writes the given name, the current text and the serialized image list into the same
        /// record object it returns. It also makes the text the new baseline, so HasChanged turns
        /// false.
        /// </summary>
        public ISkinLayoutItem NewLayout(string name)
        {
            _storedWPFScript = WPFScript;
            _skinLayout.Name = name;
            _skinLayout.WPFBytes = System.Text.Encoding.UTF8.GetBytes(_storedWPFScript);
            _skinLayout.ImageBytes = ObjectToByteArray(Imageitems.ToArray());
            return _skinLayout;
        }

        /// <summary>
        /// Returns an empty array for null input or for any serialization failure, and
        /// ByteArrayToObject reads that array back as null.
        /// </summary>
        public static byte[] ObjectToByteArray(Object obj)
        {
            if (obj != null)
            {
                try
                {
                    var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                    using (var ms = new System.IO.MemoryStream())
                    {
                        bf.Serialize(ms, obj);
                        return ms.ToArray();
                    }
                }
                catch (Exception ) { }
            }
            return new byte[] { };
        }

        /// <summary>
        /// Null, empty or undeserializable input, or a stream naming a type the binder refuses,
        /// yields null rather than an exception.
        /// </summary>
        public static T ByteArrayToObject<T>(byte[] arrBytes) where T : class
        {
            if (arrBytes != null && arrBytes.Length != 0)
            { 

                try
                {
                    using (var memStream = new System.IO.MemoryStream())
                    {
                        var binForm = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        // Allows T and its element type. For ImageItem[] that means the array type
                        // and ImageItem; for a type that isn't an array, the element type is null
                        // and the binder skips it.
                        binForm.Binder = new AllowedTypesBinder(typeof(T), typeof(T).GetElementType());
                        // The bytes are copied into the stream and rewound, so Deserialize reads
                        // from the start.
                        memStream.Write(arrBytes, 0, arrBytes.Length);
                        memStream.Seek(0, System.IO.SeekOrigin.Begin);
                        var obj = binForm.Deserialize(memStream);

                        return (T)obj;
                    }
                }
                catch (Exception ) { }
            }
            return null;
        }

        private sealed class AllowedTypesBinder : System.Runtime.Serialization.SerializationBinder
        {
            private readonly Type[] _allowed;

            public AllowedTypesBinder(params Type[] allowed)
            {
                _allowed = allowed;
            }

            /// <summary>
            /// Matches on the full type name alone, ignoring the assembly name, and throws for
            /// anything else; ByteArrayToObject's catch turns that throw into null.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var match = _allowed.FirstOrDefault((t) => t != null && t.FullName == typeName);
                if (match == null)
                {
                    throw new System.Runtime.Serialization.SerializationException($"Type '{typeName}' is not allowed.");
                }
                return match;
            }
        }

        private byte[] GetBytes(string wpfScript)
        {
            // Side effect: the text being encoded becomes the current WPFScript, or the
            // placeholder when empty, which is then what is encoded.
            WPFScript = string.IsNullOrEmpty(wpfScript) ? Empty() : wpfScript;

            System.Text.Encoding encoding = System.Text.Encoding.UTF8;
            if (!string.IsNullOrEmpty(wpfScript))
            {
                return encoding.GetBytes(wpfScript);
            }

            return encoding.GetBytes(WPFScript);
        }

        /// <summary>
        /// Placeholder XAML, a grid with a centred "Is Empty" caption, used whenever there is no
        /// script text.
        /// </summary>
        private string Empty()
        {
            return "<Grid " +
                        "xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" \n" +
                        "xmlns:x = \"http://schemas.microsoft.com/winfx/2006/xaml\"> \n" +
                        "<TextBlock Text=\"Is Empty\" FontSize=\"30\" VerticalAlignment=\"Center\" HorizontalAlignment=\"Center\" /> \n" +
                    "</Grid >";
        }

        public string Name
        {
            get { return _skinLayout.Name; }
            set { _skinLayout.Name = value; }
        }

        /// <summary>
        /// Shared list: ImageCommandExecute hands it to the image editor as it is, and NewLayout
        /// serializes whatever it holds at that moment.
        /// </summary>
        public IList<ImageItem> Imageitems { get; private set; }

        public string WPFScript { get; private set; }

        /// <summary>
        /// The root from the last GetView call, or null after a failed one.
        /// </summary>
        public UIElement UIElement { get; private set; }

        public string Error { get; private set; }
    }

}

namespace CynoRel.Editor
{
    using Printer = Editor.PrinterInt;
    using NNViewModel;


    /// <summary>
    /// Holds two copies of the script text: its own WPFScript, which the view may edit, and the
    /// wrapper's, which ShowScript updates when it renders. The idle handler re-renders only while
    /// the two differ.
    /// </summary>
    public class SkinEditorViewModel : ViewModel
    {
        private Script.WPFScriptToView _wpfScriptToView;


        /// <summary>
        /// Called with the wrapper when the image editor closes with a true result. Without a
        /// callback it falls back to SaveCommandExecute, which does nothing.
        /// </summary>
        private Action<object> _saveCommand;
        private FrameworkElement _wpfScriptElement;

        private SkinEditorViewModel() { }
        private SkinEditorViewModel(ISkinLayoutItem skin, Action<object> saveCommand) : this()
        {
            _wpfScriptToView = new Script.WPFScriptToView(skin);

            PrintContext = new Printer.PrintPreviewCtrlModel();
            EditCommand = new Command(EditCommandExecute, null);
            RunCommand = new Command(RunCommandExecute);
            ImageCommand = new Command(ImageCommandExecute);
            _saveCommand = saveCommand ?? SaveCommandExecute;
            SaveCommand = new Command(_saveCommand, SaveCommandCanExecute);

        }

        /// <summary>
        /// Sets the same name on the view model and on the wrapped record.
        /// </summary>
        public SkinEditorViewModel(string name, ISkinLayoutItem skin, Action<object> saveCommand) : this(skin, saveCommand)
        {
            Name = _wpfScriptToView.Name = name;
        }

        /// <summary>
        /// Each call re-renders if the script changed, applies SheetEnabled to the print sheet's
        /// element, and has the save command re-check HasChanged.
        /// </summary>
        protected override void OnIdle(object sender, EventArgs e)
        {
            ShowScript();
            if (_wpfScriptElement != null)
            {
                _wpfScriptElement.IsEnabled = SheetEnabled;
            }
            SaveCommand.RaiseCanExecute();
        }


        #region Edit Command

        public Command EditCommand { get; }

        void EditCommandExecute()
        {
            Context?.UpdateLayout();
        }

        #endregion Edit Command
        #region Run Command

        public Command RunCommand { get; }

        void RunCommandExecute(object parameter)
        {
        }

        #endregion Run Command
        #region Image Command

        public Command ImageCommand { get; }

        /// <summary>
        /// The editor gets the wrapper's own list, not a copy, so any change it makes there is
        /// carried by the wrapper passed to the save callback.
        /// </summary>
        private async void ImageCommandExecute(object param)
        {
            var dialog = new Editor.Image.ImageEditorViewModel
            {
                ImageList = _wpfScriptToView.Imageitems
            };

            if (await ShowDialogAsync(new Editor.Image.ImageEditorView(), dialog))
            {
                this._saveCommand.Invoke(_wpfScriptToView);
            }
        }

        #endregion Image Command
        #region Save Command

        public Command SaveCommand { get; }
        /// <summary>
        /// False until the wrapper exists and its current text differs from the stored baseline.
        /// </summary>
        public bool SaveCommandCanExecute(object parameter) => _wpfScriptToView?.HasChanged ?? false;

        private void SaveCommandExecute(object parameter)
        {
        }


        #endregion Save Command


        /// <summary>
        /// Renders at most once per text change. GetView copies the text into the wrapper's
        /// WPFScript, so the next idle call finds the two equal and returns at once. This holds
        /// even when parsing fails, because the text is copied before the XAML is parsed, so a
        /// broken script reports its error once and waits for the next edit.
        /// </summary>
        private void ShowScript()
        {
            if (_wpfScriptToView.WPFScript.Equals(WPFScript))
            {
                return;
            }
            ErrorMsg = string.Empty;

            try
            {
                // On the first render the view model takes the wrapper's text.
                if (string.IsNullOrEmpty(WPFScript))
                {
                    WPFScript = _wpfScriptToView.WPFScript;
                }

                // Cleared first, so a failure below leaves no outdated preview.
                PrintPreview = null;
                Context = _wpfScriptToView.GetView(WPFScript) as FrameworkElement;
                Context.DataContext = DataContext;
                // The editing preview wraps Context, while the print preview gets a separately
                // loaded element, because a WPF element can have only one parent and each
                // DocumentElement adds its element to a new FixedPage.
                PrintPreviewEdit = new Printer.PrintPreviewCtrl() {
                    DataContext = new Printer.PrintPreviewCtrlModel(Printer.PageLayout.A4s, 70, new[] { new Printer.DocumentElement(this.Name, Context, Printer.PageLayout.A4s) })
                };


                var element = new Printer.DocumentElement(this.Name, _wpfScriptToView.GetView(WPFScript, DataContext), Printer.PageLayout.A4s);
                PrintPreview = new Printer.PrintPreviewCtrl() {
                    DataContext = new Printer.PrintPreviewCtrlModel(Printer.PageLayout.A4s, 70, new[] { element })
                };

                // Kept so that OnIdle can enable or disable the sheet's element.
                _wpfScriptElement = element.Element;

                Context.UpdateLayout();
            }
            catch (Exception ex)
            {
                // ErrorMsg was cleared above, so it holds only this attempt's message: the
                // wrapper's parse error, or else the exception's own.
                ErrorMsg += "\n" + (string.IsNullOrEmpty(_wpfScriptToView?.Error) ? ex.Message : _wpfScriptToView.Error);
            }
        }

        public bool CanEdit
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public object DataContext { get; set; }
        public FrameworkElement Context
        {
            get => GetValue<FrameworkElement>();
            set => SetValue(value);
        }

        public string ErrorMsg
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Reading this property writes the name, text and images into the record and resets the
        /// change baseline, so every read has that side effect.
        /// </summary>
        public ISkinLayoutItem NewLayout => _wpfScriptToView.NewLayout(Name);

        public object PrintPreview
        {
            get => GetValue<object>();
            set => SetValue(value);
        }

        public object PrintPreviewEdit
        {
            get => GetValue<object>();
            set => SetValue(value);
        }

        public Printer.PrintPreviewCtrlModel PrintContext
        {
            get => GetValue<Printer.PrintPreviewCtrlModel>();
            set => SetValue(value);
        }

        public string WPFScript
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Returns a new array on each read, so changes to the array don't reach the wrapper's
        /// list.
        /// </summary>
        public NNViewModel.Converters.IImageItem[] Imageitems
        {
            get
            {
                return _wpfScriptToView.Imageitems.ToArray();
            }
        }

        public bool SheetEnabled
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
            
    }
}

namespace CynoRel.Editor.PrinterInt
{
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;

    /// <summary>
    /// Puts one element on a FixedPage inside a PageContent, sized to the page layout's bounds, so
    /// that it can be part of a fixed document.
    /// </summary>
    public class DocumentElement
    {
        public string Title { get; } = "Not Set";

        /// <summary>
        /// Placeholder holding a sample text box. This constructor sets no page, so Page and
        /// PageLayout stay null.
        /// </summary>
        private DocumentElement()
        {
            Element = new TextBox
            {
                Text = "Hello world",
                TextWrapping = TextWrapping.Wrap,
                AcceptsReturn = true,
                FontSize = 30,
                Height = 100,
                Width = 200
            };
        }
        /// <summary>
        /// The element must be a FrameworkElement with no parent yet, since it is added to a new
        /// FixedPage. Its margin comes from the layout and its size from Bounds.
        /// </summary>
        public DocumentElement(string title, UIElement element, PageLayout pageLayout)
        {
            Title = title;
            PageLayout = pageLayout;
            Element = element as FrameworkElement;

            Element.Margin = pageLayout.Margin;
            Element.Width = PageLayout.Bounds.Width;
            Element.Height = PageLayout.Bounds.Height;

            Page = CreatePage(PageLayout);

            
        }

        private PageContent CreatePage(PageLayout pageLayout)
        {
            var page = new FixedPage();

            page.ContentBox = new Rect(pageLayout.Bounds.Size);
            page.Children.Add(Element);

            // PageContent takes its FixedPage through IAddChild, and the element is laid out once
            // it sits on the page.
            PageContent content = new PageContent();
            ((System.Windows.Markup.IAddChild)content).AddChild(page);
            Element.UpdateLayout();

            return content;
        }

        public FrameworkElement Element { get; }

        public PageContent Page { get; }

        public object DataContext { get; }

        public PageLayout PageLayout { get; }
    }

    /// <summary>
    /// Pairs a layout preset with the display name that Collection lists it under.
    /// </summary>
    public struct PageSize
    {
        public PageSize(PageLayout page, string name)
        {
            Page = page;
            Name = name;
        }

        public PageLayout Page { get; }
        public string Name { get; }
    }

    public class PageLayout
    {
        #region page Layouts

        /// <summary>
        /// Each landscape preset swaps the width and height of its portrait preset.
        /// </summary>
        public static readonly PageLayout A1L = new PageLayout("84.1cm", "59.4cm", "3.18cm", "2.54cm");
        public static readonly PageLayout A1 = new PageLayout("59.4cm", "84.1cm", "3.18cm", "2.54cm");
        public static readonly PageLayout A2L = new PageLayout("59.4cm", "42cm", "3.18cm", "2.54cm");
        public static readonly PageLayout A2 = new PageLayout("42cm", "59.4cm", "3.18cm", "2.54cm");
        public static readonly PageLayout A3L = new PageLayout("42cm", "29.7cm", "2.54cm", "3.18cm");
        public static readonly PageLayout A3sL = new PageLayout("42cm", "29.7cm", "0.2cm", "0.2cm", "1cm", "0.2cm");
        public static readonly PageLayout A3 = new PageLayout("29.7cm", "42cm", "3.18cm", "2.54cm");
        public static readonly PageLayout A4L = new PageLayout("28cm", "21cm", "1.5cm", "2.0cm");
        public static readonly PageLayout A4sL = new PageLayout("28cm", "21cm", "0.2cm", "0.2cm", "1cm", "0.2cm");
        public static readonly PageLayout A4 = new PageLayout("21cm", "28.0cm", "2.0cm", "1.5cm");
        public static readonly PageLayout A4s = new PageLayout("21cm", "28.0cm", "0.3cm", "0.3cm", "0.3cm", "0.3cm");
        public static readonly PageLayout A4Narrow = new PageLayout("21cm", "29.7cm", "1.27cm", "1.27cm");
        public static readonly PageLayout A4Moderate = new PageLayout("21cm", "29.7cm", "1.91cm", "2.54cm");

        /// <summary>
        /// Retrieves a device capability
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(System.IntPtr hdc, int nIndex);

        /// <summary>
        /// GDI capability indexes that getScalingFactor reads.
        /// </summary>
        public enum DeviceCap
        {
            VERTRES = 10,
            DESKTOPVERTRES = 117
        }

        //The following code finds the scaling factor if DPI Setting is not 100%
        private float getScalingFactor()
        {
            // gdi32 is a Windows library; elsewhere the screen counts as unscaled.
            if (!System.OperatingSystem.IsWindows()) return 1;
            System.IntPtr hdc = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero).GetHdc();
            // Example: a physical height of 1350 over a logical height of 1080 gives 1.25, and
            // equal heights give 1.
            int logicalScreenHeight = GetDeviceCaps(hdc, (int)PageLayout.DeviceCap.VERTRES);
            int physicalScreenHeight = GetDeviceCaps(hdc, (int)PageLayout.DeviceCap.DESKTOPVERTRES);

            return (float)physicalScreenHeight / logicalScreenHeight; // 1.25 = 125%
        }


        #endregion page Layouts

        /// <summary>
        /// Builds a new array on each read. It lists 12 presets and leaves out A3sL.
        /// </summary>
        public static PageSize[] Collection
        {
            get
            {
                return new PageSize[]
                {
                    new PageSize(A1L, "A1 Landscape"),
                    new PageSize(A1, "A1 Portrait"),
                    new PageSize(A2L, "A2 Landscape"),
                    new PageSize(A2, "A2 Portrait"),
                    new PageSize(A3L, "A3 Landscape"),
                    new PageSize(A3, "A3 Portrait"),
                    new PageSize(A4L, "A4 Landscape"),
                    new PageSize(A4sL, "A4s Landscape"),
                    new PageSize(A4, "A4 Portrait"),
                    new PageSize(A4s, "A4s Portrait"),
                    new PageSize(A4Narrow, "A4 Narrow"),
                    new PageSize(A4Moderate, "A4 Moderate")
                };
            }
        }

        /// <summary>
        /// Width and Height keep the plain centimetre figures and stay 0 if a figure doesn't parse.
        /// Size and Margin hold LengthConverter's device-independent units, where 1cm is 96/2.54,
        /// about 37.8, multiplied by the scaling factor.
        /// </summary>
        private PageLayout(string w, string h, string left, string top, string right, string bottom)
        {
            if (double.TryParse(w.Replace("cm", ""), out double _width))
            {
                Width = _width;
            }

            if (double.TryParse(h.Replace("cm", ""), out double _height))
            {
                Height = _height;
            }

            var scalingFactor = getScalingFactor();

            var lengthConverter = new System.Windows.LengthConverter();
            var pageWidth = (double)lengthConverter.ConvertFromInvariantString(w) * scalingFactor;
            var pageHeight = (double)lengthConverter.ConvertFromInvariantString(h) * scalingFactor;
            var Left = (double)lengthConverter.ConvertFromInvariantString(left) * scalingFactor;
            var Top = (double)lengthConverter.ConvertFromInvariantString(top) * scalingFactor;
            var Right = (double)lengthConverter.ConvertFromInvariantString(right) * scalingFactor;
            var Bottom = (double)lengthConverter.ConvertFromInvariantString(bottom) * scalingFactor;

            // Size gets 30 extra units of height, which Bounds and MinSize then include.
            _Size = new Size(pageWidth, pageHeight + 30);
            _Margin = new Thickness(Left, Top, Right, Bottom);
        }

        /// <summary>
        /// Uses leftright for both side margins and topbottom for the top and bottom margins.
        /// </summary>
        private PageLayout(string w, string h, string leftright, string topbottom)
            : this(w, h, leftright, topbottom, leftright, topbottom)
        {
        }

        public double Width { get; private set; }
        public double Height { get; private set; }

        private Size _Size;
        private Thickness _Margin;

        /// <summary>
        /// The setter changes the preset object itself, and that object is shared through the
        /// static fields.
        /// </summary>
        public Thickness Margin
        {
            get { return _Margin; }
            set { _Margin = value; }
        }

        public Size Size => _Size;

        /// <summary>
        /// 40 units smaller each way; for A4s at scaling 1 that is about 753.7 by 1048.3.
        /// </summary>
        public Size MinSize => new Size(_Size.Width - 40, _Size.Height - 40);

        public double ColumnWidth => Size.Width - Margin.Left - Margin.Right;

        /// <summary>
        /// Content area inside the margins, starting at the left and top margin. For A4s at scaling
        /// 1: 793.7 minus two margins of 11.34 gives a width of about 771.0, and 1088.3 minus two
        /// margins gives a height of about 1065.6.
        /// </summary>
        public Rect Bounds
        {
            get
            {
                return new Rect(
                    Margin.Left,
                    Margin.Top,
                    Size.Width - Margin.Left - Margin.Right,
                    Size.Height - Margin.Top - Margin.Bottom);
            }
        }
    }
}
