/*
 * Checks the static UART functions with xUnit, which builds a new instance per test, so the
 * constructor opens port 1 at 9600 with 8, 0, 0 before each one. Tests compare return codes, port
 * status and the leading bytes of a shared nine-byte result buffer.
 */
using static UART_NET.UART;
using Xunit;

public class UARTTests
{
    byte[] result = new byte[9];
    ushort wT;

    public UARTTests() => Open_Com(1, 9600, 8, 0, 0);

    /// <summary>
    /// Appends a zero terminator, so "$01M" becomes the five bytes compared against result[..5].
    /// </summary>
    static byte[] Bytes(string s) => System.Text.Encoding.ASCII.GetBytes(s + "\0");

    [Fact]
    public void Version() => Assert.NotEqual(0, Get_Uart_Version());

    [Fact]
    public void OpenStatusClose()
    {
        Assert.Equal(1, Get_Com_Status(1));
        Assert.True(Close_Com(1));
        Assert.Equal(0, Get_Com_Status(1));
    }

    [Fact]
    public void Reconfigure()
    {
        Change_Baudrate(1, 115200);
        // Only the baud-rate change is expected to leave status 0, while the full Change_Config
        // below expects 1.
        Assert.Equal(0, Get_Com_Status(1));
        Change_Config(1, 1200, 7, 2, 2);
        Assert.Equal(1, Get_Com_Status(1));
    }

    [Fact]
    public void SendReceiveCmd()
    {
        Assert.Equal(0, Send_Receive_Cmd(1, Bytes("$01M"), result, 9, 1, ref wT));
        Assert.Equal(Bytes("$01M"), result[..5]);
    }

    [Fact]
    public void SendThenReceive()
    {
        Send_Cmd(1, Bytes("$01M"), 1);
        Receive_Cmd(1, result, 9, 0, ref wT);
        Assert.Equal(Bytes("$01MD2"), result[..7]);
    }

    [Fact]
    public void Binary()
    {
        Send_Binary(1, [0, 13, 9], 2);
        Receive_Binary(1, result, 9, 2, ref wT);
        Assert.Equal([0, 13, 0], result[..3]);
    }

    [Fact]
    public void WithChar()
    {
        Send_Cmd_WithChar(1, Bytes("\r"), 1, 33);
        Receive_Cmd_WithChar(1, result, 9, 1, ref wT, 33);
        Assert.Equal(Bytes("\r"), result[..2]);
        Assert.Equal(0, Send_Receive_Cmd_WithChar(1, Bytes("@"), result, 9, 0, ref wT, 33));
    }

    [Fact]
    public void UserCmd()
    {
        Send_Receive_UserCmd(1, Bytes("$"), result, 9, 1, ref wT, [65, 0, 66], 2);
        Assert.Equal(Bytes("$A\0"), result[..4]);
    }

    [Fact]
    public void Errors()
    {
        Assert.Equal(3, Open_Com(2, 9600, 9, 0, 0));
        Assert.Equal(5, Send_Cmd(2, result, 0));
        // Receiving right after open, with nothing sent, is expected to return 6; after a send,
        // the same call with 1 in place of 0 returns 4.
        Assert.Equal(6, Receive_Cmd(1, result, 9, 0, ref wT));
        Send_Cmd(1, Bytes("$01M"), 0);
        Assert.Equal(4, Receive_Cmd(1, result, 9, 1, ref wT));
    }
}
