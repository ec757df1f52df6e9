/*
 * Keeps the bytes received in a buffer across calls, cuts each whole frame with a valid checksum
 * out of it and decodes it into an EEGWave; a partial frame stays until the next chunk completes
 * it. The countdown runs separately on its own cancellation token, which StopTimer cancels and
 * StartTimer replaces.
 */
using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Interface;
using Dravitra.Cogito.Lab.App.Core.Model;

namespace Dravitra.Cogito.Lab.App.Core.Service;

/// <summary>
/// Reads the headset's stream and times the recordings.
/// A frame is: 0xAA 0xAA, the payload's length, the payload, and a checksum (the inverted low byte of
/// the payload's sum). In the payload, a code below 0x80 has one value byte; a higher code has a length
/// byte and that many data bytes. 0x04 is attention, 0x05 meditation, 0x83 the eight band powers
/// (delta, theta, low/high alpha, low/high beta, low/mid gamma), three big-endian bytes each.
/// </summary>
public class BrainService : IBrainService
{
    const byte Sync = 0xAA;
    /// <summary>
    /// After each call this is empty or starts with 0xAA.
    /// </summary>
    readonly List<byte> _stream = new();
    CancellationTokenSource _timer;

    public void BuildWave(byte[] values, Func<EEGWave, Task> callback)
    {
        var waves = new List<EEGWave>();
        lock (_stream)
        {
            _stream.AddRange(values);
            while (true)
            {
                // Bytes before the first sync byte can't start a frame, and with no sync byte at
                // all nothing in the buffer can.
                var start = _stream.FindIndex(b => b == Sync);
                if (start < 0)
                {
                    _stream.Clear();
                    break;
                }
                _stream.RemoveRange(0, start);
                if (_stream.Count < 3)
                {
                    // The length byte hasn't arrived yet; the partial frame waits for the next
                    // chunk.
                    break;
                }
                int length = _stream[2];
                // A length of 170 (0xAA) or more is rejected, so that byte is treated as noise.
                if (_stream[1] != Sync || length >= Sync)
                {
                    // Not the start of a frame: look for the next sync.
                    _stream.RemoveAt(0);
                    continue;
                }
                // A frame is two sync bytes, the length, the payload and the checksum: a 4-byte
                // payload needs 8 bytes, with its checksum at index 7.
                if (_stream.Count < length + 4)
                {
                    break;
                }
                var payload = _stream.GetRange(3, length);
                // For example, a payload of 0x04 0x32 sums to 0x36, and the inverted low byte is
                // 0xC9.
                if ((byte)~payload.Sum(b => b) == _stream[length + 3])
                {
                    _stream.RemoveRange(0, length + 4);
                    waves.Add(Decode(payload));
                }
                else
                {
                    // Only the first byte is dropped, because a real frame may start inside the
                    // rejected one.
                    _stream.RemoveAt(0);
                }
            }
        }

        // The callbacks run after the lock is released, so the buffer is not held while they work.
        foreach (var wave in waves)
        {
            callback(wave);
        }
    }

    static EEGWave Decode(List<byte> payload)
    {
        var wave = new EEGWave { Date = DateTime.Now };
        // Each step needs a code and at least one more byte.
        for (var i = 0; i + 1 < payload.Count;)
        {
            int code = payload[i++];
            if (code < 0x80)
            {
                int value = payload[i++];
                if (code == 0x04)
                {
                    wave.Attention = value;
                }
                else if (code == 0x05)
                {
                    wave.Meditation = value;
                }
                continue;
            }

            int length = payload[i++];
            // Each band is three big-endian bytes: 0x01 0x02 0x03 gives 0x010203, which is 66051.
            if (code == 0x83 && length == 24 && i + length <= payload.Count)
            {
                var bands = Enumerable.Range(0, 8).Select(b => payload[i + 3 * b] << 16 | payload[i + 3 * b + 1] << 8 | payload[i + 3 * b + 2]).ToArray();
                (wave.Delta, wave.Theta, wave.LowAlpha, wave.HighAlpha) = (bands[0], bands[1], bands[2], bands[3]);
                (wave.LowBeta, wave.HighBeta, wave.LowGamma, wave.MidGamma) = (bands[4], bands[5], bands[6], bands[7]);
            }
            // The data of every long code is skipped, decoded or not; a length running past the
            // end ends the loop.
            i += length;
        }
        return wave;
    }

    public IEnumerable<EEGChart> BuildChart(EEGWave wave)
    {
        // The eight bands come in a fixed order, and their values are read when this method is
        // called.
        return new (string Band, int Value)[]
        {
            ("Delta", wave.Delta), ("Theta", wave.Theta), ("Low Alpha", wave.LowAlpha), ("High Alpha", wave.HighAlpha),
            ("Low Beta", wave.LowBeta), ("High Beta", wave.HighBeta), ("Low Gamma", wave.LowGamma), ("Mid Gamma", wave.MidGamma),
        }.Select(b => new EEGChart { Band = b.Band, Value = b.Value });
    }

    public EEGTimeChart BuildTimeChart(EEGWave wave)
    {
        if (wave.Attention == null || wave.Meditation == null)
        {
            return null;
        }
        return new EEGTimeChart { Time = wave.Date, Attention = wave.Attention.Value, Meditation = wave.Meditation.Value };
    }

    public void StartTimer(int seconds, Action<string> tick, Func<bool, Task> done)
    {
        // A timer still running is cancelled first, and its countdown then ends with done(false).
        StopTimer();
        // The countdown keeps its own source, so replacing _timer later does not change the token
        // it waits on.
        var timer = _timer = new CancellationTokenSource();
        _ = CountDown();

        async Task CountDown()
        {
            // 90 seconds ticks "01:30" down to "00:01", one a second; with 0 or fewer, the loop is
            // skipped and "00:00" and done(true) follow at once.
            for (var left = seconds; left > 0; left--)
            {
                tick(TimeSpan.FromSeconds(left).ToString(@"mm\:ss"));
                try
                {
                    await Task.Delay(1000, timer.Token);
                }
                catch (OperationCanceledException)
                {
                    await done(false);
                    return;
                }
            }
            tick("00:00");
            _timer = null;
            await done(true);
        }
    }

    public void StopTimer()
    {
        // Cancelling wakes the countdown's delay, which then reports done(false).
        _timer?.Cancel();
        _timer = null;
    }
}
