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
        private Object _form;
        private Object _cmb;
        public Object MonitorCom;
        private int currentSerialPortNumber;

        public ScanningSerialPort(System.Windows.Forms.ComboBox cmb)
        {
            _form = null;
            _cmb = cmb;
        }
       
        public ScanningSerialPort(System.Windows.Forms.Form form, System.Windows.Forms.ComboBox cmb)
        {
            _form = form;
            _cmb = cmb;
        }

        public void monitorSerialPortChange()
        {
            MonitorCom = new Thread(searchAvailableSerialPort);
            ((Thread)MonitorCom).Start();
        }

        private string[] proceStrForSerialPort(string[] strs)
        {
            ArrayList sort = new ArrayList();

            for (int j = 0; j < strs.Length; j++)
            {
                string mid_com = proceGetOpenSerialPortName(strs[j]);

                if (mid_com != null)
                    sort.Add((char)(sort.Count + 65) + ": " + mid_com + " - " + strs[j]);
            }

            return (string[])sort.ToArray(typeof(string));
        }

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
            Control form = _form as Control;
            if (form != null && form.IsHandleCreated)
            {
                form.EndInvoke(form.BeginInvoke(change));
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
                string[] filenames = this.searchSerialPort();
                int i;

                // 没有任何串口设备时，禁用控件
                if ((filenames == null) || (filenames.Length <= 0))
                {
                    onFormThread(() => ((ComboBox)_cmb).Items.Clear());
                    //等下一轮扫描
                    Thread.Sleep(3000);
                    continue;
                }

                // 扫描到串口设备时，更新列表控件
                onFormThread(() =>
                {
                    ((ComboBox)_cmb).Items.Clear();
                    ((ComboBox)_cmb).Items.AddRange(filenames);
                });

                bool find_com = false;
                for (int j = 0; j < filenames.Length; j++)
                {
                    i = filenames[j].IndexOf(':');
                    if (proceGetOpenSerialPortName(filenames[j]) == proceGetOpenSerialPortName(((ComboBox)_cmb).Text))
                    {
                        //所选串口已经打开，不动它
                        if (SerialPortClass.Port.IsOpen && SerialPortClass.Port.PortName == proceGetOpenSerialPortName(filenames[j]))
                        {
                            onFormThread(() => ((ComboBox)_cmb).Text = filenames[j]);
                            find_com = true;
                            break;
                        }
                        SerialPortClass.Port.Close();
                        onFormThread(() => ((ComboBox)_cmb).Text = filenames[j]);

                        try
                        {
                            SerialPortClass.Port.PortName = proceGetOpenSerialPortName(filenames[j]);
                            SerialPortClass.Port.Open();
                            currentSerialPortNumber = ((int)((ComboBox)_cmb).Text[i - 1]) - (int)'A';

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
                if (find_com == false)
                {
                    onFormThread(() => ((ComboBox)_cmb).Text = filenames[0]);

                    i = filenames[0].IndexOf(':');

                    SerialPortClass.Port.Close();

                    try
                    {
                        SerialPortClass.Port.PortName = proceGetOpenSerialPortName(filenames[0]);

                        SerialPortClass.Port.Open();
                    }
                    catch (Exception)
                    {
                        //打不开(如被占用)：下一轮再试
                        SerialPortClass.Port.Close();
                    }

                    currentSerialPortNumber = ((int)((ComboBox)_cmb).Text[i - 1]) - (int)'A';
                }

                Thread.Sleep(3000);
            }
        }
    }
}
