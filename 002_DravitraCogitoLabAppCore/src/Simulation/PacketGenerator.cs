/*
 * Produces a stream of simulated EEG packets and hands each one to the caller-supplied send
 * action. Start launches a background loop that builds a payload and frames it with two sync
 * bytes, a length byte and a checksum. The loop sends each frame split into two chunks. Stop
 * cancels the loop, and the cancellation source is the only state that marks whether a loop is
 * running.
 */
using Microsoft.Maui.Media;
using Newtonsoft.Json;
using Dravitra.Cogito.Lab.App.Core.Infrastructure;
using CommunityToolkit.Mvvm.Messaging;
namespace Dravitra.Cogito.Lab.App.Core.Simulation;
public class PacketGenerator
{
    private const int SYNC_BYTE = 0xAA;
    private CancellationTokenSource? _cts;
    private readonly Action<byte[]> _sendAction;
    private readonly Random rnd = new();

    public PacketGenerator(Action<byte[]> sendAction)
    {
        _sendAction = sendAction ?? throw new ArgumentNullException(nameof(sendAction));
    }
    /// <summary>
    /// Fills 32 of the 36 bytes: 4 header bytes, eight 3-byte big-endian samples and two code/level
    /// pairs. The last 4 bytes stay zero.
    /// </summary>
    private byte[] GenerateEEGPayload()
    {
        byte[] payload = new byte[36];

        // Header
        payload[0] = 0x02;  // CODE
        payload[1] = 0x00;  // extended
        payload[2] = 0x83;  // RAW DATA multi
        payload[3] = 0x18;  // 24 byte EEG

        int idx = 4;
        for (int i = 0; i < 8; i++)
        {
            // Values stay below 100000 (0x1869F), so three bytes hold each sample without loss.
            int val = rnd.Next(1000, 100000); // fake EEG
            payload[idx++] = (byte)((val >> 16) & 0xFF);
            payload[idx++] = (byte)((val >> 8) & 0xFF);
            payload[idx++] = (byte)(val & 0xFF);
        }

        payload[idx++] = 0x04; // attention
        payload[idx++] = (byte)rnd.Next(10, 50); // fake level

        payload[idx++] = 0x05; // meditation
        payload[idx++] = (byte)rnd.Next(10, 50); // fake level

        return payload;
    }

    private byte[] BuildPacket(byte[] payload)
    {
        var packet = new List<byte>();

        packet.Add(SYNC_BYTE);
        packet.Add(SYNC_BYTE);
        packet.Add((byte)payload.Length);

        int sum = 0;
        foreach (var b in payload)
        {
            packet.Add(b);
            sum += (b & 0xFF);
        }

        // checksum = ~(sum & 0xFF)
        byte checksum = (byte)(~(sum & 0xFF) & 0xFF);
        packet.Add(checksum);

        return packet.ToArray();
    }

    public void Start()
    {
        // A second Start while a loop is running is ignored. After Stop the field is null again,
        // so Start can begin a fresh loop.
        if (_cts != null) return;

        _cts = new CancellationTokenSource();
        var token = _cts.Token;
        _ = Task.Run(() => RunAsync(token));
    }

    public void Stop()
    {
        _cts?.Cancel();
        _cts = null;
    }

    private async Task RunAsync(CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            // 1. Genero payload
            var payload = GenerateEEGPayload();
            // 1. Calcolo checksum
            int sum = payload.Sum(b => b & 0xFF);
            // Example: payload bytes summing to 0x1F3 keep the low byte 0xF3, and its inverse is
            // 0x0C.
            byte checksum = (byte)(~(sum & 0xFF) & 0xFF);

            // 2. Costruisco pacchetto completo
            var fullPacket = new byte[3 + payload.Length + 1];
            fullPacket[0] = SYNC_BYTE;
            fullPacket[1] = SYNC_BYTE;
            fullPacket[2] = (byte)payload.Length;
            Buffer.BlockCopy(payload, 0, fullPacket, 3, payload.Length);
            fullPacket[fullPacket.Length - 1] = checksum;

            // 3. Spezzo pacchetto in due chunk
            // 1° chunk: primi 20 byte → simulazione MTU
            _sendAction(fullPacket.Take(20).ToArray());
            await Task.Delay(10, token);

            // 2° chunk: resto del pacchetto
            _sendAction(fullPacket.Skip(20).ToArray());
            // With the 10 ms gap, one packet goes out about every 610 ms until cancellation.
            await Task.Delay(600, token);
        }
    }

}
