using System;
using System.Runtime.InteropServices;

namespace UART_NET
{
    /// <summary>
    /// Static P/Invoke bindings into the native UART.dll; every call takes the port as a single
    /// byte, so ports above 255 cannot be addressed, and the DLL must be loadable from the process
    /// search path.
    /// </summary>
    public class UART
    {
        //获取版本号|Get version No.
        [DllImport("UART.dll")]
        public static extern UInt16 Get_Uart_Version();

        //打开串口|Open the serial port
        [DllImport("UART.dll")]
        public static extern UInt16 Open_Com(Byte cPort, UInt32 dwBaudrate, byte cData, byte cParity, byte cStop);

        //变波特率|Change the baud rate,after call this function ,the serial port will be close
        [DllImport("UART.dll")]
        public static extern UInt16 Change_Baudrate(Byte cPort, UInt32 dwBaudrate);

        //变波特率、数据位、奇偶校验、停止位|Change the baud rate,after call this function ,the serial port will be open
        [DllImport("UART.dll")]
        public static extern UInt16 Change_Config(Byte cPort, UInt32 dwBaudrate, byte cData, byte cParity, byte cStop);

        //获取串口状态|Get the serial port status
        [DllImport("UART.dll")]
        public static extern UInt16 Get_Com_Status(Byte cPort);

        //关闭串口|Close serial port
        [DllImport("UART.dll")]
        public static extern Boolean Close_Com(Byte cPort);

        //发送命令到指定串口并接收返回|Send a command to the serial port and receive a response
        [DllImport("UART.dll")]
        public static extern UInt16 Send_Receive_Cmd(Byte cPort, [In, Out] Byte[] szCmd, [In, Out] Byte[] szResult, UInt16 wTimeOut, UInt16 wChksum, ref UInt16 wT);
        //发送命令到指定串口|Send command to the specified serial port
        [DllImport("UART.dll")]
        public static extern UInt16 Send_Cmd(Byte cPort, [In, Out] Byte[] szCmd, UInt16 wChksum);
        //接收串口数据|Receive serial port data
        [DllImport("UART.dll")]
        public static extern UInt16 Receive_Cmd(Byte cPort, [In, Out] Byte[] szResult, UInt16 wTimeOut, UInt16 wChksum, ref UInt16 wT);

        //发送大数据|Send of big data 
        [DllImport("UART.dll")]
        public static extern UInt16 Send_Binary(Byte cPort, [In, Out] Byte[] szCmd, Int16 iLen);
        //接收大数据|Receiving big data 
        [DllImport("UART.dll")]
        public static extern UInt16 Receive_Binary(Byte cPort, [In, Out] Byte[] szResult, UInt16 wTimeOut, UInt16 wLen, ref UInt16 wT);

        //发送命令，自定义结束符|Send a command, custom end character
        [DllImport("UART.dll")]
        public static extern UInt16 Send_Receive_Cmd_WithChar(Byte cPort, [In, Out] Byte[] szCmd, [In, Out] Byte[] szResult, UInt16 wTimeOut, UInt16 wChksum, ref UInt16 wT, Byte cEndChar);
        /// <summary>
        /// Same as Send_Cmd but with a caller-chosen end character instead of the library default.
        /// </summary>
        [DllImport("UART.dll")]
        public static extern UInt16 Send_Cmd_WithChar(Byte cPort, [In, Out] Byte[] szCmd, UInt16 wChksum, Byte cEndChar);
        /// <summary>
        /// Receive counterpart of Send_Cmd_WithChar; pass the same end character that the device
        /// uses to terminate its reply.
        /// </summary>
        [DllImport("UART.dll")]
        public static extern UInt16 Receive_Cmd_WithChar(Byte cPort, [In, Out] Byte[] szResult, UInt16 wTimeOut, UInt16 wChksum, ref UInt16 wT, Byte cEndChar);

        /// <summary>
        /// szUserCmd and UserLen travel separately, so UserLen, not the array length, tells the
        /// native side how many bytes of the user command to use.
        /// </summary>
        [DllImport("UART.dll")]
        public static extern UInt16 Send_Receive_UserCmd(Byte cPort, [In, Out] Byte[] szCmd, [In, Out] Byte[] szResult, UInt16 wTimeOut, UInt16 wChksum, ref UInt16 wT, [In, Out] Byte[] szUserCmd, UInt16 UserLen);
    }
}
