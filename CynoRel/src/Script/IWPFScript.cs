/*
 * Exposes a script's built UIElement, its WPF script text, image items and error text.
 */
using System.Windows;
using System.Collections.Generic;

namespace CynoRel.Script
{
    public interface IWPFScript
    {
        UIElement UIElement { get; }
        string WPFScript { get; }
        IList<ImageItem> Imageitems { get; }
        string Error { get; }
    }
}
