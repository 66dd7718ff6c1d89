/*
 * Keeps an editable list of staff profiles and a selected one. Loaded fills the list from the
 * staff table, the idle handler sets IsDirty from the profiles' own change checks, and
 * ApplyExecute writes only the changed profiles back before the base apply runs. Adding goes
 * through a dialog around a fresh DTO. Removing asks for confirmation, deletes the profile from
 * the table and the list, then moves the selection to a neighbour.
 */
using NNViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;


namespace RalleLor.Staff
{
    public class StaffDetailViewModel : ElementViewModel
    {
        public IList<StaffProfileViewModel> StaffProfiles { get; } = new ObservableCollection<StaffProfileViewModel>();

        public StaffDetailViewModel()
        {
            AddStaffCommand = new Command(AddStaffCommandExecute);
            RemoveStaffCommand = new Command(RemoveStaffCommandExecute);
        }

        /// <summary>
        /// Clearing first means a second Loaded replaces the list instead of appending to it; with
        /// an empty table the selection ends up null.
        /// </summary>
        protected override async void Loaded(object sender, RoutedEventArgs e)
        {
            StaffProfiles.Clear();

            foreach (var x in await DataModel.DataSource.Tables.StaffProfiles.GetItems())
            {
                StaffProfiles.Add(new StaffProfileViewModel(x));
            }

            StaffProfile = StaffProfiles.FirstOrDefault();
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);

            // Recomputed from every profile on each idle tick rather than tracked per edit.
            IsDirty = StaffProfiles.Any(staff => staff.HasChanged());
        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (base.PropertyHasChanged(propertyName) == false)
            {
                return false;
            }

            switch (propertyName)
            {
                case nameof(StaffProfile):
                    {
                        break;
                    }
            }
            return true;
        }

        protected override async void ApplyExecute(object parameter)
        {
            // Saves run one at a time, each awaited before the next changed profile is read.
            foreach (var staffProfile in StaffProfiles.Where(staff => staff.HasChanged()))
            {
                var profile = staffProfile.GetProperties();

                await DataModel.DataSource.Tables.StaffProfiles.SetItem(profile);
            }

            base.ApplyExecute(parameter);
        }

        public Command AddStaffCommand { get; }

        private async void AddStaffCommandExecute()
        {
            StaffProfileViewModel model = new StaffProfileViewModel(new DataModel.StaffProfileDto());

            // Only a confirmed dialog adds the new profile and selects it; a cancelled one is
            // dropped.
            if(await ShowDialogAsync(new AddStaffView(), model))
            {
                StaffProfiles.Add(model);
                StaffProfile = model;
            }
        }

        public Command RemoveStaffCommand { get; }

        private void RemoveStaffCommandExecute()
        {
            if (StaffProfile == null) return;
            if(MessageBox.Show(Application.Current.MainWindow, $"Do you want to remove {StaffProfile.DisplayName}", "Staff Details", MessageBoxButton.YesNo, MessageBoxImage.Hand) == MessageBoxResult.No)
            {
                return;
            }

            var profile = StaffProfile.GetProperties();
            // The position is taken before removal so that the item sliding into it can be
            // selected. Removing index 2 of three leaves two, the index clamps to 1 and the new
            // last item is selected. Removing the only item gives index -1, and the selection is
            // left as is.
            var index = StaffProfiles.IndexOf(StaffProfile);

            DataModel.DataSource.Tables.StaffProfiles.DeleteItem(profile);
            StaffProfiles.Remove(StaffProfile);
            if (index>=StaffProfiles.Count)
            {
                index = StaffProfiles.Count - 1;
            }
            if (index >=0)
            {
                StaffProfile = StaffProfiles[index];
            }

        }   

        public StaffProfileViewModel StaffProfile
        {
            get { return GetValue<StaffProfileViewModel>(nameof(StaffProfile));}
            set { SetValue(value, nameof(StaffProfile)); }
        }
    }

}
