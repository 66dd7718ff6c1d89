/*
 * Checks the layout tables on a new SQL Compact file. SkinLayouts and WPFDataTemplades give
 * unnamed layouts "Default n" names, each table numbering on its own, and GetSkin finds a layout
 * by its exact name. WPFScriptToView keeps a layout's image list as bytes inside the layout, and a
 * new table must read those bytes back. Its byte reader returns null for bytes of another type and
 * for unreadable bytes.
 */
using System.Linq;
using System.Threading.Tasks;
using CynoRel;
using CynoRel.Script;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Print layouts kept in the database, and the image list stored in a layout's bytes.
    /// </summary>
    public class LayoutTests
    {
        [Fact]
        public async Task UnnamedLayoutsAreNumberedAndFoundByName()
        {
            using (var db = new LocalDatabase())
            {
                var skins = new SkinLayouts(db.Item.Database);
                var templates = new WPFDataTemplades(db.Item.Database);
                await skins.GetItems();
                await templates.GetItems();

                var first = new SkinLayoutDto();
                await skins.AddNew(first);
                await skins.AddNew(new SkinLayoutDto { Name = "WorkSheet" });
                var third = new SkinLayoutDto();
                await skins.AddNew(third);
                await templates.AddNew(new DataTempladeDto());

                // Named layouts take no number: first gets Default 1, WorkSheet keeps its name,
                // and third gets Default 2.
                Assert.Equal(("Default 1", "Default 2"), (first.Name, third.Name));
                // The template table counts on its own, so its first unnamed layout is also
                // Default 1.
                Assert.Equal("Default 1", (await new WPFDataTemplades(db.Item.Database).GetItems()).Single().Name);
                Assert.Same(third, skins.GetSkin("Default 2"));
                Assert.NotNull(skins.GetSkin("WorkSheet"));
                // The lookup is case-sensitive.
                Assert.Null(skins.GetSkin("worksheet"));

                // A name still in use is not given again after another default one is removed.
                skins.DeleteItem(first);
                var fourth = new SkinLayoutDto();
                await skins.AddNew(fourth);
                // With Default 2 left, the next one is Default 3, not the freed Default 1.
                Assert.Equal("Default 3", fourth.Name);
                await templates.AddNew(new DataTempladeDto());
                templates.DeleteItem((await templates.GetItems()).First());
                await templates.AddNew(new DataTempladeDto());
                // The templates go Default 1, then Default 2; the first is removed and the next
                // becomes Default 3, leaving 2 and 3.
                Assert.Equal(new[] { "Default 2", "Default 3" }, (await templates.GetItems()).Select(t => t.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public async Task ImageListIsStoredInTheLayoutAndReadBack()
        {
            using (var db = new LocalDatabase())
            {
                var templates = new WPFDataTemplades(db.Item.Database);
                await templates.GetItems();

                var script = new WPFScriptToView(new DataTempladeDto());
                script.Imageitems.Add(new ImageItem(" logo ", new byte[] { 1, 2, 3 }));
                // NewLayout names the layout and carries the image list; SetItem stores it under
                // that name.
                await templates.SetItem((DataTempladeDto)script.NewLayout("InvoiceSheet"));

                var stored = new WPFDataTemplades(db.Item.Database);
                await stored.GetItems();
                var image = new WPFScriptToView(stored.GetSkin("InvoiceSheet")).Imageitems.Single();
                // The name is trimmed, and Equals given a string matches while ignoring case and
                // the trailing space.
                Assert.Equal("logo", image.Name);
                Assert.Equal(new byte[] { 1, 2, 3 }, image.ImageBytes);
                Assert.True(image.Equals("LOGO "));
            }
        }

        [Fact]
        public void BytesNamingAnotherTypeAreRefused()
        {
            var scripts = WPFScriptToView.ObjectToByteArray(new[] { new CScriptItem("run", "code") });
            Assert.NotEmpty(scripts);
            // The byte reader gives null, rather than throwing, for a serialised array of another
            // type and for bytes it cannot read.
            Assert.Null(WPFScriptToView.ByteArrayToObject<ImageItem[]>(scripts));
            Assert.Null(WPFScriptToView.ByteArrayToObject<ImageItem[]>(new byte[] { 1, 2, 3 }));
        }
    }
}
