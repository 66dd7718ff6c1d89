/*
 * A view model tied to a date, which slots match events against.
 */
using System;

namespace RenveNia.Controls
{
    public interface ISelectedDateItem : NNViewModel.IViewModel
    {
        DateTime SelectedDate { get; }
    }
}
