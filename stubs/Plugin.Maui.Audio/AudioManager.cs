// Stand-in for Plugin.Maui.Audio: no speaker exists here, so a player reads the sound it is given,
// writes what it would play to the console and then reports the playback ended.
namespace Plugin.Maui.Audio;

public interface IAudioManager
{
	IAudioPlayer CreatePlayer(Stream audioStream);
}

public interface IAudioPlayer : IDisposable
{
	event EventHandler? PlaybackEnded;

	void Play();
}

public class AudioManager : IAudioManager
{
	public static IAudioManager Current { get; } = new AudioManager();

	public IAudioPlayer CreatePlayer(Stream audioStream) => new AudioPlayer(audioStream);
}

class AudioPlayer(Stream stream) : IAudioPlayer
{
	public event EventHandler? PlaybackEnded;

	public void Dispose() => stream.Dispose();

	public void Play()
	{
		Speak();
		PlaybackEnded?.Invoke(this, EventArgs.Empty);
	}

	void Speak()
	{
		using var memory = new MemoryStream();
		stream.CopyTo(memory);
		var wav = memory.ToArray();
		// A RIFF/WAVE file: channels, sample rate and bits per sample in its "fmt " chunk, the samples' size in "data".
		if (wav.Length < 44 || System.Text.Encoding.ASCII.GetString(wav, 8, 4) != "WAVE")
		{
			Console.WriteLine($"[speaker] cannot play {wav.Length} bytes: not a WAV sound");
			return;
		}
		int channels = BitConverter.ToInt16(wav, 22), rate = BitConverter.ToInt32(wav, 24), bits = BitConverter.ToInt16(wav, 34);
		var data = BitConverter.ToInt32(wav, 40);
		Console.WriteLine($"[speaker] playing {(double)data / (rate * channels * bits / 8):0.00} s of sound ({rate} Hz, {bits}-bit, {channels} channel(s))");
	}
}
