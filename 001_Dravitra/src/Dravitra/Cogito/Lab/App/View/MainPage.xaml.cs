/*
 * Switches the content of a tab view when a tab is chosen. SetPage notifies the outgoing tab's
 * view model that it is disappearing, builds a fresh view for the target tab from the service
 * provider using the tab's StyleId as a type name, then notifies the new view model that it has
 * appeared.
 */
using Dravitra.Cogito.Lab.App;
using System;
using Dravitra.Cogito.Lab.App.Core.ViewModel;
using Dravitra.Cogito.Lab.App.Core.Interface;
using Dravitra.Cogito.Lab.App.View;

namespace Dravitra.Cogito.Lab.App.View
{
    public partial class MainPage : ContentPage, ITabViewPageService
    {
        /// <summary>
        /// Kept so SetPage can resolve views after construction.
        /// </summary>
        private IServiceProvider _serviceProvider;
        public MainPage(MainPageViewModel vm, IServiceProvider sp)
        {
            InitializeComponent();
            _serviceProvider = sp;
            BindingContext = vm;
        }

        public void SetPage(int index)
        {

            // A negative SelectedIndex means no tab is selected, so there is nothing to notify.
            if (mainTabView.SelectedIndex >= 0)
            {
                var tabItem = mainTabView.Items[mainTabView.SelectedIndex];
                if (tabItem != null)
                {
                    if (tabItem.Content?.BindingContext is IAppareanceView)
                    {
                        (tabItem.Content.BindingContext as IAppareanceView).Disappear();
                    }
                }
            }

            var newTabItem = mainTabView.Items[index];
            if (newTabItem != null)
            {
                // A StyleId of "SettingsView" resolves
                // "Dravitra.Cogito.Lab.App.View.SettingsView". An unknown name throws
                // ArgumentException, and an unregistered type throws from GetRequiredService.
                var page = _serviceProvider.GetRequiredService(Type.GetType("Dravitra.Cogito.Lab.App.View." + newTabItem.StyleId) ?? throw new ArgumentException($"No type found for {newTabItem.StyleId}"));
                // A new view instance replaces the old content on every call. The cast throws if
                // the service is not a ContentView.
                newTabItem.Content = (ContentView)page;

                if (newTabItem.Content.BindingContext is IAppareanceView)
                {
                    (newTabItem.Content.BindingContext as IAppareanceView).Appear();
                }
            }
        }
    }
}
