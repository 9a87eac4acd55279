/*
 * Opens Dev1, writes three analog samples, reads six back and closes, printing each status code;
 * every call after Open takes the device bytes that Open fills.
 */
using System;
using System.Text;
using PRIRONOR;

byte[] device = new byte[32];
int len = device.Length;
Console.WriteLine($"Open: {MTDAQ.Open(Encoding.ASCII.GetBytes("Dev1\0"), device, ref len)}");
float[] ao = { 0.5f, 1f, 1.5f };
Console.WriteLine($"AnalogWrite: {MTDAQ.AnalogWrite(device, ref ao[0], 3, 0, out _)}");
float[] ai = new float[6];
int status = MTDAQ.AnalogRead(device, 6, 0, ref ai[0], 6, out _, out _);
Console.WriteLine($"AnalogRead: {status}, samples: {string.Join(", ", ai)}");
Console.WriteLine($"Close: {MTDAQ.Close(device)}");
