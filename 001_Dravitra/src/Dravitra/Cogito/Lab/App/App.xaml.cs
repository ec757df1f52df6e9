using Dravitra.Cogito.Lab.App.View;

namespace Dravitra.Cogito.Lab.App;

public partial class App : Application
{
    public App(IServiceProvider services)
    {
        InitializeComponent();

        // MainPage sits in a NavigationPage, whose bar shows its title view; the view models show their alerts on it.
        MainPage = new NavigationPage(services.GetRequiredService<MainPage>());
    }
}
