/*
 * A database control view-model that wires up three commands. Only the copy command does any work:
 * it opens a copy-table dialog over the current tabs and then reloads the collection. The text of
 * an SQL command is held as an observable property.
 */
using JaldeDor.LoginInfo;
using JaldeDor.SQLDatabase;
using JaldeDor.Views.Databases;
using NNViewModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace JaldeDor
{
    public class SelectedDatabaseViewModel : DatabaseCtrlModel
    {
        public SelectedDatabaseViewModel()
        {
            CopyDatabaseCommand = new Command(CopyDatabaseCommandExecute);
            DeleteTableCommand = new Command(DeleteTableCommandExecute);
            ExecuteCommand = new Command(ExecuteCommandExecute);
        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (base.PropertyHasChanged(propertyName) == false) { return false; }
            return true;
        }

        public Command CopyDatabaseCommand { get; set; }
        /// <summary>
        /// async void. The dialog model receives a snapshot array of DatabaseTabs, and the
        /// collection is reloaded after the dialog call.
        /// </summary>
        private async void CopyDatabaseCommandExecute()
        {
            CopyDataTableViewModel model = new CopyDataTableViewModel();
            model.UpdateView(DatabaseTabs.ToArray());
            ShowDialog(new CopyDataTableView(), model);
            await UpdateCollection();
        }

        public Command DeleteTableCommand { get; set; }

        private void DeleteTableCommandExecute()
        {
            
        }

        public Command ExecuteCommand { get; set; }
        private void ExecuteCommandExecute()
        {

        }

        public string SQLCommand
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
    }
}
