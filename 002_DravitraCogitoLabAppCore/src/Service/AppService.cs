/*
 * Gathers the app's shared services behind IAppService, so view models reach the database, popups,
 * UI dispatching, BLE, audio, Cogito and Brain services through one injected object. The
 * constructor receives them all once and the properties only expose them. GenerateName is the only
 * logic of its own: it produces random session names.
 */
using CommunityToolkit.Maui.Core;
using Plugin.Maui.Audio;
using Dravitra.Cogito.Lab.App.Core.Interface;

namespace Dravitra.Cogito.Lab.App.Core.Service;
public class AppService : IAppService
{
    /// <summary>
    /// Audio, Data, UiDispatcher, Cogito and Popup throw ArgumentNullException when null; Brain and
    /// BLE are stored as given without a check.
    /// </summary>
    public AppService(IDatabaseService data, IUiDispatcher uiDispatcher,
        IBLEService bleService, ICogitoService cogitoService, IBrainService brainService, IPopupService popupService, IAudioManager audioManager)
    {
        Audio = audioManager ?? throw new ArgumentNullException(nameof(audioManager), "Audio manager cannot be null.");
        Brain = brainService;
        Data = data ?? throw new ArgumentNullException(nameof(data), "Database service cannot be null.");

        UiDispatcher = uiDispatcher ?? throw new ArgumentNullException(nameof(uiDispatcher), "UI Dispatcher cannot be null.");

        BLE = bleService;

        Cogito = cogitoService ?? throw new ArgumentNullException(nameof(cogitoService), "Cogito service cannot be null.");

        Popup = popupService ?? throw new ArgumentNullException(nameof(popupService), "Popup service cannot be null.");

    }

    /// <summary>
    /// The setters are private, so after construction every caller is handed the same instances.
    /// </summary>
    public IDatabaseService Data { get; private set; }

    public IPopupService Popup { get; private set; }

    public IUiDispatcher UiDispatcher { get; private set; }

    public IBLEService BLE { get; private set; }

    public IAudioManager Audio { get; private set; }

    public ICogitoService Cogito { get; private set; }

    public IBrainService Brain { get; private set; }

    /// <summary>
    /// Builds a name as word_number from one word of the fixed list and a number from 1000 to 9999,
    /// since the upper bound of Random.Next is exclusive. For example, index 2 and 4821 give
    /// Ocean_4821. Names are not checked for uniqueness.
    /// </summary>
    public string GenerateName()
    {
        var lstWord = new List<string>()
        {
            "Sunrise", "Sunset", "Ocean", "Sea", "Forest", "River", "Mountain", "Sky", "Desert", "Breeze", "Thunder", "Lightning",
            "Canyon", "Glacier", "Horizon", "Meadow", "Valley", "Star", "Comet", "Galaxy", "Rain", "Storm", "Wind", "Cloud",
            "Shadow", "Twilight", "Eclipse", "Aurora", "Mist", "Wave", "Echo", "Frost", "Dawn", "Dusk", "Ember", "Fire", "Flame",
            "Spark", "Ice", "Stone", "Leaf", "Branch", "Root", "Flower", "Petal", "Bloom", "Rose", "Ivy", "Oak", "Pine", "Ash",
            "Cedar", "Maple", "Willow", "Cypress", "Birch", "Shore", "Tide", "Island", "Coral", "Lagoon", "Harbor", "Bay", "Cliff",
            "Cave", "Reef", "Sprout", "Field", "Plain", "Hill", "Peak", "Summit", "Range", "Path", "Trail", "Road", "Bridge", "Gate",
            "Tower", "Castle", "Fortress", "Citadel", "Temple", "Shrine", "Ruins", "Crystal", "Gem", "Pearl", "Sapphire", "Emerald",
            "Diamond", "Amber", "Opal", "Onyx", "Quartz", "Sand", "Dust", "Smoke", "Mirror", "Glass", "Window", "Door", "Lock", "Key",
            "Crown", "Sword", "Shield", "Spear", "Arrow", "Flare", "Beacon", "Lantern", "Light", "Glow", "Pulse", "Beat", "Chord",
            "Rhythm", "Silence", "Whisper"
        };

        Random rand = new Random();
        string word = lstWord[rand.Next(lstWord.Count)];
        int number = rand.Next(1000, 10000);
        return $"{word}_{number}";
    }
}
