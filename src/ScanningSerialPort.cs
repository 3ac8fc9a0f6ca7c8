/*
 * Mirrors the machine's serial ports into a combo box and keeps the shared SerialPortClass.Port
 * open on the chosen one. monitorSerialPortChange starts a thread running
 * searchAvailableSerialPort. Every 3 seconds that loop queries WMI Win32_SerialPort, turns each
 * device name into a lettered entry such as "A: COM3 - USB Serial (COM3)" and replaces the list.
 * It then reopens the port matching the current selection, or falls back to the first entry.
 * Control changes go through onFormThread; port handling stays on the scanning thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using System.Collections;
using System.Management;

namespace TTL2ETHTest
{
    class ScanningSerialPort 
    {
        /// <summary>
        /// Null with the combo-only constructor; onFormThread then changes the control directly on
        /// the scanning thread.
        /// </summary>
        private Form _form;
        private ComboBox _cmb;
        public Thread MonitorCom;
        /// <summary>
        /// Starts as the character code at index 3 of the port name, e.g. '3' (51) for "COM3", and
        /// is later overwritten with the zero-based letter of the selected entry, e.g. 1 for "B:
        /// ...".
        /// </summary>
        private int currentSerialPortNumber;

        public ScanningSerialPort(ComboBox cmb)
        {
            _form = null;
            _cmb = cmb;
        }
       
        public ScanningSerialPort(Form form, ComboBox cmb)
        {
            _form = form;
            _cmb = cmb;
        }

        public void monitorSerialPortChange()
        {
            MonitorCom = new Thread(searchAvailableSerialPort);
            MonitorCom.Start();
        }

        /// <summary>
        /// Names without a bracketed port are dropped before lettering, so letters stay
        /// consecutive: "X (COM3)" and "Y (COM5)" become "A: COM3 - X (COM3)" and "B: COM5 - Y
        /// (COM5)".
        /// </summary>
        private string[] proceStrForSerialPort(string[] strs)
        {
            ArrayList sort = new ArrayList();

            for (int j = 0; j < strs.Length; j++)
            {
                string portName = proceGetOpenSerialPortName(strs[j]);

                if (portName != null)
                    sort.Add((char)(sort.Count + 'A') + ": " + portName + " - " + strs[j]);
            }

            return (string[])sort.ToArray(typeof(string));
        }

        /// <summary>
        /// Takes the text between the first '(' and the first ')', so it works on raw WMI names and
        /// on lettered entries alike; null input or a missing bracket gives null.
        /// </summary>
        internal string proceGetOpenSerialPortName(string spName)
        {
            if (spName != null)
            {
                if (spName.Contains('(') && spName.Contains(')'))
                {
                    return spName.Substring(spName.IndexOf('(') + 1, spName.IndexOf(')') - spName.IndexOf('(') - 1);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when WMI finds no serial port and an empty array when no name has brackets;
        /// the scanning loop treats both as no devices.
        /// </summary>
        private string[] searchSerialPort()
        {
            // 通过WMI，查找COM口
            SelectQuery query = new SelectQuery("SELECT * FROM Win32_SerialPort ");
            // 创建搜索类
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            // 获取相关的搜索结果
            ManagementObjectCollection manageObjCol = searcher.Get();
            int count = manageObjCol.Count;

            string[] devices = null;

            if (count > 0)
            {
                int serialPortNum = 0;
                devices = new string[count];
                // 循环检索并注册串口对象
                foreach (ManagementObject managementObj in manageObjCol)
                {
                    devices[serialPortNum] = managementObj["Name"].ToString();
                    serialPortNum++;
                }
                return this.proceStrForSerialPort(devices);
            }

            return devices;
        }

        //列表控件只在窗体的界面线程上改动：在扫描线程上改动，X11下会与界面线程的绘制冲突而崩溃
        //用BeginInvoke交给界面线程再等它做完：窗体刚打开时Mono的Invoke会在调用者线程上直接执行
        private void onFormThread(Action change)
        {
            if (_form != null && _form.IsHandleCreated)
            {
                // EndInvoke blocks until the UI thread has run the change, so later reads of
                // _cmb.Text see it, and lambdas capturing the loop variable j read it before it
                // moves on.
                _form.EndInvoke(_form.BeginInvoke(change));
            }
            else
            {
                change();
            }
        }

        public void searchAvailableSerialPort()
        {
            currentSerialPortNumber = SerialPortClass.Port.PortName[3];

            while (true)
            {
                string[] ports = this.searchSerialPort();
                int i;

                // 没有任何串口设备时，禁用控件
                if ((ports == null) || (ports.Length <= 0))
                {
                    onFormThread(() => _cmb.Items.Clear());
                    //等下一轮扫描
                    Thread.Sleep(3000);
                    continue;
                }

                // 扫描到串口设备时，更新列表控件
                onFormThread(() =>
                {
                    _cmb.Items.Clear();
                    _cmb.Items.AddRange(ports);
                });

                bool find_com = false;
                for (int j = 0; j < ports.Length; j++)
                {
                    i = ports[j].IndexOf(':');
                    // Matching is by port name only, so the selection survives a change of its
                    // letter or description; empty combo text gives null and matches nothing.
                    if (proceGetOpenSerialPortName(ports[j]) == proceGetOpenSerialPortName(_cmb.Text))
                    {
                        //所选串口已经打开，不动它
                        if (SerialPortClass.Port.IsOpen && SerialPortClass.Port.PortName == proceGetOpenSerialPortName(ports[j]))
                        {
                            onFormThread(() => _cmb.Text = ports[j]);
                            find_com = true;
                            break;
                        }
                        SerialPortClass.Port.Close();
                        onFormThread(() => _cmb.Text = ports[j]);

                        try
                        {
                            SerialPortClass.Port.PortName = proceGetOpenSerialPortName(ports[j]);
                            SerialPortClass.Port.Open();
                            // i is the ':' position in ports[j], which _cmb.Text now equals, so
                            // the character before it is the entry's letter: "C: COM7 - ..." gives
                            // 2.
                            currentSerialPortNumber = _cmb.Text[i - 1] - 'A';

                            find_com = true;
                            break;
                        }
                        catch (Exception)
                        {
                            //打不开(如被占用)：保留所选串口，下一轮再试
                            SerialPortClass.Port.Close();
                            find_com = true;
                            break;
                        }
                    }
                }
                // Nothing matched the selection, so the first entry is selected and opened.
                if (find_com == false)
                {
                    onFormThread(() => _cmb.Text = ports[0]);

                    i = ports[0].IndexOf(':');

                    SerialPortClass.Port.Close();

                    try
                    {
                        SerialPortClass.Port.PortName = proceGetOpenSerialPortName(ports[0]);

                        SerialPortClass.Port.Open();
                    }
                    catch (Exception)
                    {
                        //打不开(如被占用)：下一轮再试
                        SerialPortClass.Port.Close();
                    }

                    // Set even when opening failed, so it follows the selected entry rather than
                    // whether the port is open.
                    currentSerialPortNumber = _cmb.Text[i - 1] - 'A';
                }

                Thread.Sleep(3000);
            }
        }
    }
}
