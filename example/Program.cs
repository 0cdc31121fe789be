/*
 * Builds a WPF application whose two windows share one caption template, parsed once from a XAML
 * string at startup. The second window is created inside the first window's Loaded handler, with
 * the first as its Owner. Run then shows the first window and keeps the program in its message
 * loop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Style.Assets;
using Style.Controls;

namespace Example
{
    /// <summary>
    /// The host program's part: an application, a BrowserWindow with a caption template (icon, move
    /// gripper and buttons), and a second BrowserWindow owned by the first, so that the two minimize
    /// and restore together.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The same parsed instance is assigned to both windows. A right-click anywhere on the
        /// outer panel sends ShowSystemMenuCommand, and the caption text follows each window's
        /// Title through the TemplateBinding.
        /// </summary>
        private const string TemplateXaml =
            "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'"
            + " xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' TargetType='Window'>"
            + "<DockPanel Background='White'>"
            + "<DockPanel.InputBindings><MouseBinding MouseAction='RightClick'"
            + " Command='{x:Static SystemCommands.ShowSystemMenuCommand}'/></DockPanel.InputBindings>"
            + "<DockPanel DockPanel.Dock='Top'>"
            + "<ContentControl x:Name='PART_WindowIcon' DockPanel.Dock='Left' Content='S' Width='24'/>"
            + "<StackPanel DockPanel.Dock='Right' Orientation='Horizontal'>"
            + "<Button x:Name='PART_Minimize' Content='-' Width='32'/>"
            + "<Button x:Name='PART_Maximize' Content='[ ]' Width='32'/>"
            + "<Button x:Name='PART_Close' Content='X' Width='32'/>"
            + "</StackPanel>"
            + "<Border x:Name='PART_MoveGripper' Background='WhiteSmoke'><TextBlock Text='{TemplateBinding Title}'/></Border>"
            + "</DockPanel>"
            + "<ContentPresenter Margin='16'/>"
            + "</DockPanel></ControlTemplate>";

        /// <summary>
        /// WPF objects must be created on a single-threaded apartment thread, so without this
        /// attribute building the windows throws.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application application = new Application();
            // Parse returns object, and the cast fails if the root element is not a
            // ControlTemplate.
            ControlTemplate template = (ControlTemplate)XamlReader.Parse(TemplateXaml);
            BrowserWindow mainWindow = new BrowserWindow { Title = "Style", Width = 640, Height = 400, MinWidth = 320, MinHeight = 200, Template = template, Content = MessageResource.LoadingTip };
            // WPF refuses an Owner that has not yet been shown, so the owned window is built only
            // after the main window has loaded.
            mainWindow.Loaded += (sender, e) =>
            {
                BrowserWindow ownedWindow = new BrowserWindow { Title = "Owned", Width = 400, Height = 240, MinWidth = 240, MinHeight = 160, Template = template, Content = MessageResource.AppErrorTip, Owner = mainWindow };
                ownedWindow.Show();
            };
            application.Run(mainWindow);
        }
    }
}
