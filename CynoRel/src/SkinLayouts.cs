/*
 * Two database tables, one of SkinLayoutDto rows and one of DataTempladeDto rows, share the same
 * logic. An empty name is replaced by the next free "Default N" name before a row is written,
 * adding a row reports whether its returned ID now appears among the items, and a lookup finds a
 * row by exact name.
 */
using JaldeDor;
using JaldeDor.SQLDatabase;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Linq;

namespace CynoRel
{
    public class SkinLayouts : DatabaseModel<SkinLayoutDto>
    {
        private readonly string DEFAULT_NAME = "Default";

        public SkinLayouts(IJaldeDor database) : base("SkinLayouts", database)
        {

        }

        public async override Task<bool> AddNew(SkinLayoutDto item)
        {
            // The ID returned by SetItem is stored on the item, and the result is true only if
            // Items then holds a row with that ID.
            item.ID = await SetItem(item);
            return Items.Any((i) => i.ID == item.ID);
        }

        public override Task<int> SetItem(SkinLayoutDto value)
        {
            if (string.IsNullOrEmpty(value.Name))
            {
                // Counts every name containing "Default" anywhere. With "Default 1" and "Default
                // 2" present, the new name is "Default 3"; a name still in use steps on, so with
                // only "Default 2" left the new name is "Default 3" too.
                var Next_ID = Items.Where((i) => i.Name.Contains(DEFAULT_NAME)).Count();
                value.Name = $"{DEFAULT_NAME} {++Next_ID}";
                while (Items.Any((i) => i.Name == value.Name)) value.Name = $"{DEFAULT_NAME} {++Next_ID}";
            }

            return base.SetItem(value);
        }

        public SkinLayoutDto GetSkin(string name)
        {
            // The match is exact and case-sensitive; the first match is returned, or null when no
            // row has that name.
            return Items.Where((skin) => skin.Name.Equals(name)).FirstOrDefault();
        }



    }


    public class SkinLayoutDto : SkinLayoutItem, IDataRow
    {
        /// <summary>
        /// The attribute text marks ID as the primary key column. ID starts at -1 until AddNew
        /// stores the value returned by SetItem.
        /// </summary>
        [System.ComponentModel.Description("PRIMARY KEY")]
        [System.ComponentModel.DisplayName("ID")]
        public  int ID { get; set; } = -1;

    }

    public class WPFDataTemplades : DatabaseModel<DataTempladeDto>
    {
        private readonly string DEFAULT_NAME = "Default";

        public WPFDataTemplades(IJaldeDor database) : base("WPFDataTemplades", database)
        {

        }

        public async override Task<bool> AddNew(DataTempladeDto item)
        {
            item.ID = await SetItem(item);
            return Items.Any((i) => i.ID == item.ID);
        }

        public override Task<int> SetItem(DataTempladeDto value)
        {
            if (string.IsNullOrEmpty(value.Name))
            {
                // Contains is case-sensitive, so a name such as "default 1" doesn't count toward
                // N.
                var Next_ID = Items.Where((i) => i.Name.Contains(DEFAULT_NAME)).Count();
                value.Name = $"{DEFAULT_NAME} {++Next_ID}";
                while (Items.Any((i) => i.Name == value.Name)) value.Name = $"{DEFAULT_NAME} {++Next_ID}";
            }

            return base.SetItem(value);
        }

        public DataTempladeDto GetSkin(string name)
        {
            // Same exact, case-sensitive lookup as SkinLayouts.GetSkin, returning null when no row
            // matches.
            return Items.Where((skin) => skin.Name.Equals(name)).FirstOrDefault();
        }
    }

    public class DataTempladeDto : SkinLayoutItem, IDataRow
    {
        [System.ComponentModel.Description("PRIMARY KEY")]
        [System.ComponentModel.DisplayName("ID")]
        public int ID { get; set; } = -1;

    }
}
