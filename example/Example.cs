/*
 * Opens port 1, sends one null-terminated ASCII command, prints the version, code and reply, then
 * closes.
 */
#:project ../src/UART_NET.csproj
using System;
using System.Text;
using static UART_NET.UART;

byte[] reply = new byte[64];
ushort wT = 0;
Open_Com(1, 9600, 8, 0, 0);
Console.WriteLine("Version: " + Get_Uart_Version());
ushort code = Send_Receive_Cmd(1, Encoding.ASCII.GetBytes("$01M\0"), reply, 1000, 1, ref wT);
// Reply text ends at the first zero byte.
Console.WriteLine(code + " " + Encoding.ASCII.GetString(reply, 0, Array.IndexOf(reply, (byte)0)));
Close_Com(1);
