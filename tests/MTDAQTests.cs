/*
 * Checks that each MTDAQ call returns 0 and that values sent through the output calls come back
 * through the matching read calls. xUnit builds a new instance for each test, so the constructor
 * opens Dev1 and Dispose closes it around every test.
 */
using System;
using System.Text;
using Xunit;

namespace PRIRONOR.Tests
{
    // One class, so the tests run in sequence on the stand-in's one module.
    public class MTDAQTests : IDisposable
    {
        private readonly byte[] device = new byte[32];
        private readonly int len = 32;

        public MTDAQTests()
        {
            Assert.Equal(0, MTDAQ.Open(Encoding.ASCII.GetBytes("Dev1\0"), device, ref len));
        }

        public void Dispose()
        {
            MTDAQ.Close(device);
        }

        [Fact]
        public void OpenFillsDeviceRefAndCloseEndsTheSession()
        {
            // Open is expected to set len to 5, and a call on a closed device is expected to
            // return -1.
            Assert.Equal(5, len);
            Assert.Equal(0, MTDAQ.Close(device));
            Assert.Equal(-1, MTDAQ.DigitalWrite(device, 1));
        }

        [Fact]
        public void AnalogWriteIsReadBack()
        {
            float[] ao = { 1.5f, -2f, 3f };
            Assert.Equal(0, MTDAQ.AnalogWrite(device, ref ao[0], 3, 0, out uint canWrite));
            // After three samples are written, the reported writable count is expected to be 1021.
            Assert.Equal(1021u, canWrite);
            float[] ai = new float[7];
            // Reading starts at ai[1] with room for 6 but asks for 5, so the written samples
            // repeat as 1.5, -2, 3, 1.5, -2 and both ends stay 0.
            Assert.Equal(0, MTDAQ.AnalogRead(device, 5, 0, ref ai[1], 6, out uint canRead, out uint actual));
            Assert.Equal(new[] { 0f, 1.5f, -2f, 3f, 1.5f, -2f, 0f }, ai);
            Assert.Equal((5u, 5u), (canRead, actual));
        }

        [Fact]
        public void DigitalWaveformWriteIsReadBack()
        {
            uint[] wave = { 1, 2 };
            Assert.Equal(0, MTDAQ.DigitalWaveformWrite(device, ref wave[0], 2, 0, out _));
            uint[] read = new uint[4];
            // Four samples are asked for but the size passed is 3, so the waveform 1, 2 repeats as
            // 1, 2, 1 and read[3] stays 0.
            Assert.Equal(0, MTDAQ.DigitalWaveformRead(device, 4, 0, ref read[0], 3, out _));
            Assert.Equal(new uint[] { 1, 2, 1, 0 }, read);
        }

        [Fact]
        public void DigitalWriteIsReadBack()
        {
            // Setting the top and bottom bits checks that all 64 lines survive the round trip.
            Assert.Equal(0, MTDAQ.DigitalWrite(device, 0x8000_0000_0000_0001));
            Assert.Equal(0, MTDAQ.DigitalRead(device, out ulong lines));
            Assert.Equal(0x8000_0000_0000_0001, lines);
        }

        [Fact]
        public void PWMPulsesAreCounted()
        {
            MTDAQ.PWMWrite(device, 2);
            // Pulse counts add up across calls: 2 then 3 pulses give 5 on both the counter and the
            // encoder.
            Assert.Equal(0, MTDAQ.PWMWrite(device, 3));
            float[] counter = new float[2];
            Assert.Equal(0, MTDAQ.CounterRead(device, 2, 0, ref counter[0], 2, out _));
            Assert.Equal(new[] { 5f, 5f }, counter);
            int encoder = 0;
            Assert.Equal(0, MTDAQ.EncoderRead(device, 1, 0, ref encoder, 1, out _));
            Assert.Equal(5, encoder);
        }

        [Fact]
        public void TemperatureReadFillsEachChannel()
        {
            float[] ao = { 20f, 30f };
            MTDAQ.AnalogWrite(device, ref ao[0], 2, 0, out _);
            double[] temperature = new double[3];
            float[] cjc = new float[3];
            Assert.Equal(0, MTDAQ.TemperatureRead(device, ref temperature[0], ref cjc[0], 3));
            // The two analog outputs come back as the first two temperatures, the third channel
            // reads 0, and every cold-junction value is 25.
            Assert.Equal(new[] { 20d, 30d, 0d }, temperature);
            Assert.Equal(new[] { 25f, 25f, 25f }, cjc);
        }

        [Fact]
        public void GetChannelNumCountsTheMaskBits()
        {
            // Mask 0b1011 has three set bits, so channelNum is expected to be 3.
            Assert.Equal(0, MTDAQ.GetChannelNum(device, 0b1011, out uint channelNum));
            Assert.Equal(3u, channelNum);
        }
    }
}
