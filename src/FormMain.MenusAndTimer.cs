/*
 * Manages the meter link for the main form. It opens and closes the Modbus port from the menu. It
 * polls the meter on the display timer. When a read fails, it falls back to a background
 * link-check thread. The timer tick reads four output floats, fills in the page-specific labels
 * and feeds the plot. After a failed read, the timer stops and display_timer_link_check probes the
 * status register once a second until the meter answers. The display_timer_enable flag and
 * display_timer_thread are shared state: each handler that touches the port first clears the flag
 * and joins the thread. The file also rebuilds the totalizer and factory tabs and turns
 * configuration option values into enabled or visible states of the config controls.
 */
using System;
using System.Windows.Forms;

namespace SELDALIX
{
	public partial class FormMain : Form
	{
		// 根据仪表是否输出累计量，增删累计页并重新定位当前页
		private void mainform_totalizer_tab()
		{
			// The index is captured before any tab is added or removed, so it can be shifted to
			// keep the same page selected. For example, in factory mode the factory page at 5
			// becomes 6 once the totalizer page is inserted before it.
			int selectedIndex = tabControlMain.SelectedIndex;
			// The totalizer page is added only when the meter outputs a totalizer and the page is
			// not yet enabled. It is removed only when the meter stops outputting one while the
			// page is still enabled. In every other case only the re-initialisation at the end
			// runs.
			if (Ctrl_Profile.ctrl.unitOutputTotalizer)
			{
				if (Ctrl_Profile.ctrl.unitEnableTotalizer == false)
				{
					// _delay_init is held true only while the tab collection changes and is
					// cleared before the one explicit tab initialisation below.
					_delay_init = true;
					if (Ctrl_Profile.ctrl.factoryModeEnabled)
					{
						// The busy flag records whether the factory page, whose index is about to
						// move, was the selected one.
						mainTabControl_busy_flag = (selectedIndex == mainTabControl_index_Factory);
						// 累计页要排在工厂页之前
						this.tabControlMain.Controls.Add(tabPageTotalizer);
						// The factory page is removed and re-added so it ends up after the new
						// totalizer page, giving totalizer 5 and factory 6.
						this.tabControlMain.Controls.Remove(tabPageFactory);
						Ctrl_Profile.ctrl.unitEnableTotalizer = true;
						this.tabControlMain.Controls.Add(tabPageFactory);
						mainTabControl_index_Totalizer = 5;
						mainTabControl_index_Factory = 6;
						// Only pages at 5 or above shift. For example, a selected index of 5
						// (factory) becomes 6, while index 2 stays 2.
						if (selectedIndex >= 5)
							selectedIndex++;
					}
					else
					{
						Ctrl_Profile.ctrl.unitEnableTotalizer = true;
						this.tabControlMain.Controls.Add(tabPageTotalizer);
						// 100 is stored as the index of a page that is not in the control, so the
						// SelectedIndex comparisons in timerDisplay_Tick do not match it.
						mainTabControl_index_Factory = 100;
						mainTabControl_index_Totalizer = 5;
					}
				}
			}
			else if (Ctrl_Profile.ctrl.unitEnableTotalizer == true)
			{
				_delay_init = true;
				// The busy flag records whether the totalizer page being removed was the selected
				// one.
				mainTabControl_busy_flag = (selectedIndex == mainTabControl_index_Totalizer);
				Ctrl_Profile.ctrl.unitEnableTotalizer = false;
				this.tabControlMain.Controls.Remove(tabPageTotalizer);
				mainTabControl_index_Factory = 5;
				mainTabControl_index_Totalizer = 100;
				// The shift happens only without factory mode. For example, with the totalizer at
				// 5 selected and no factory page, the selection goes from 5 to 4.
				if (Ctrl_Profile.ctrl.factoryModeEnabled == false && selectedIndex >= 5)
					selectedIndex--;
			}
			_delay_init = false;
			// When the selection did not move, setting SelectedIndex would not raise a change, so
			// the page is initialised here and recorded. Otherwise the assignment changes the
			// selection, and -1 makes callers that compare _last_init_tab_index with SelectedIndex
			// run InitSelectedTab themselves.
			if (tabControlMain.SelectedIndex == selectedIndex)
			{
				InitSelectedTab(selectedIndex);
				_last_init_tab_index = selectedIndex;
			}
			else
			{
				tabControlMain.SelectedIndex = selectedIndex;
				_last_init_tab_index = -1;
			}
		}
		public void InitFormTitle()
		{
			// With the port open, the title is the model code plus the station ID, with "*"
			// appended while the display timer runs and the plot is initialised. It also records
			// the timer state as plot_start and in the ini file, which openToolStripMenuItem_Click
			// reads to decide whether to restart the timer. This method is also called from the
			// link-check thread; display_title marshals the title to the UI thread.
			string sText = "";
			if (Ctrl_Profile.ctrl.portOpen)
			{
				sText += ModelCode + "  Station " + Ctrl_Profile.ctrl.unitTargetStationID.ToString();

				if (timerDisplay.Enabled && _plot_init)
					sText += "*";

				plot_start = timerDisplay.Enabled;
				ini_write_modbus("plotStart", timerDisplay.Enabled);
			}
			else
			{
				sText += ModelCode;
			}
			display_title(sText);
		}

		private void InitTimerDisplay()
		{
			// Nothing happens while the port is closed.
			if (Ctrl_Profile.ctrl.portOpen)
			{
				// The link check thread has to stop before the display timer starts, or both would
				// poll the meter at the same time. The join waits for the thread to leave its loop.
				if (display_timer_enable)
				{
					display_timer_enable = false;
					display_timer_thread_join();
				}
				timerDisplay_Enable();
			}
		}
		/*-------------------------------
			string helper
		-------------------------------*/
		private void string_makeup_reset(int length)
		{
			// The buffer has a fixed length, so reset must come first. Adding more items than that
			// length throws IndexOutOfRangeException. read returns "None" when nothing was added;
			// otherwise it returns the items joined, e.g. "A, B".
			__string_counter = 0;
			__string_buffer = new string[length];
		}
		private void string_makeup_add(string text)
		{
			__string_buffer[__string_counter++] = text;
		}
		private string string_makeup_read()
		{
			if (__string_counter == 0)
				return "None";
			string text = "";
			for (int i = 0; i < __string_counter; i++)
			{
				if (i != 0)
					text += ", ";
				text += __string_buffer[i];
			}
			return text;
		}
		/*-------------------------------
			配置文件读写表述
		-------------------------------*/

		private void configToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The link check thread is stopped and joined before the dialog opens, because the
			// dialog may reopen the port. It is restarted only if the dialog returns with
			// interfaceCancelled set.
			bool resumeDisplayCheck = display_timer_enable;
			if (display_timer_enable)
				display_timer_enable = false;
			// The open/close menu item is handed to the dialog through the shared profile object.
			Ctrl_Profile.ctrl.portMenuItem = this.openToolStripMenuItem;
			FormInterface interfaceForm = new FormInterface();
			// The flag is cleared before the dialog is shown, so only the dialog itself can mark
			// the session as cancelled.
			Ctrl_Profile.ctrl.interfaceCancelled = false;
			if (resumeDisplayCheck)
				display_timer_thread_join();
			interfaceForm.ShowDialog(this);
			if (Ctrl_Profile.ctrl.interfaceCancelled == false)
			{
				// The configuration is reread only if the dialog left the port open. The settings,
				// title and status below are updated either way.
				if (Modbus_Poll.modbus.IsOpen())
				{
					// 先生成对应的数值匹配
					cfg_menu_numerical_range_init();
					// The block read fills the backup array with words. Word i is stored at
					// position i*2 of menu_config_block, so word 3 goes to 6.
					if (Ctrl_Profile.ctrl.seldalix_menu_config_block_read(ref this.dmp_menu_config_block_backup))
					{
						for (int i = 0; i < this.dmp_menu_config_block_backup.Length; i++)
						{
							menu_config_block.Set(i * 2, this.dmp_menu_config_block_backup[i]);
						}
						label20.Text = ("Configuration Brief");
						seldalix_menu_block_explain();
					}
					// The tab rebuild and the timer start follow the config read. If
					// mainform_totalizer_tab left the selected page uninitialised, it is
					// initialised here.
					mainform_totalizer_tab();
					InitTimerDisplay();
					if (_last_init_tab_index != tabControlMain.SelectedIndex)
					{
						InitSelectedTab(tabControlMain.SelectedIndex);
					}
				}
				// The interface settings are saved together with whether the port actually ended
				// up open.
				ini_write_modbus_all(Modbus_Poll.modbus.IsOpen());
				InitFormTitle();
				Ctrl_Profile.ctrl.ctrlStatus = "Open Port";
				updateStatusLabel();
			}
			else
			{
				// On cancel the link check is resumed on a new Thread object, because a thread
				// that has finished cannot be started again.
				if (resumeDisplayCheck)
				{
					display_timer_enable = true;
					display_timer_thread = new System.Threading.Thread(new System.Threading.ThreadStart(display_timer_link_check));
					display_timer_thread.Start();
				}
				return;
			}
		}
		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The menu item toggles the port: an open port is closed, a closed one is opened.
			if (Ctrl_Profile.ctrl.portOpen)
			{
				bool resumeDisplayCheck = display_timer_enable;
				if (display_timer_enable)
					display_timer_enable = false;
				// An active DAC calibration is ended while the port is still open: the buttons are
				// reset and command 0 is sent to the meter, and the outcome goes to the status
				// text.
				if (Ctrl_Profile.ctrl.factoryCalibDacEnabled)
				{
					this.FactoryDacButtonControl(-1);
					Ctrl_Profile.ctrl.factoryCalibDacEnabled = false;
					// 退出DAC调节模式
					if (Ctrl_Profile.ctrl.gth_factory_dac(0) == false)
						Ctrl_Profile.ctrl.ctrlStatus = "Exit DAC Mode Error";
					else
						Ctrl_Profile.ctrl.ctrlStatus = "Exit DAC Mode";
				}
				this.FatCalib_Disable();
				// The link-check thread is joined before Close, so no probe is in flight when the
				// port closes.
				if (resumeDisplayCheck)
					display_timer_thread_join();
				if (Modbus_Poll.modbus.Close() == true)
				{
					this.openToolStripMenuItem.Text = this.get_local_string("MB_Open");
					// The menu text and the display timer change only if Close reports success.
					timerDisplay.Stop();
				}
			}
			else
			{
				// Data bits are fixed at 8; all other port settings come from the profile. Station
				// ID checking is switched on only when port485 is set.
				if (Modbus_Poll.modbus.Open(Ctrl_Profile.ctrl.portName, Ctrl_Profile.ctrl.portRate,
					8, Ctrl_Profile.ctrl.portParity, Ctrl_Profile.ctrl.portStopBits,
					Ctrl_Profile.ctrl.portReadTimeout, Ctrl_Profile.ctrl.portWriteTimeout,
					Ctrl_Profile.ctrl.portMaxTrial, Ctrl_Profile.ctrl.port485))
				{
					Modbus_Poll.modbus.CheckStationID = Ctrl_Profile.ctrl.port485;
					this.openToolStripMenuItem.Text = this.get_local_string("MB_Close");
					// portOpen is refreshed from the real port state before the config block is
					// read.
					Ctrl_Profile.ctrl.portOpen = Modbus_Poll.modbus.IsOpen();
					cfg_menu_numerical_range_init();
					if (Ctrl_Profile.ctrl.seldalix_menu_config_block_read(ref this.dmp_menu_config_block_backup))
					{
						for (int i = 0; i < this.dmp_menu_config_block_backup.Length; i++)
						{
							menu_config_block.Set(i * 2, this.dmp_menu_config_block_backup[i]);
						}
						label20.Text = ("Configuration Brief");
						seldalix_menu_block_explain();
					}
					// 不在开机调用，防止耗时过多呈现假死
					mainform_totalizer_tab();
					// 以下段落在内部会检查 plot_start 并决定是否开启绘图功能
					if (plot_start)
						InitTimerDisplay();
					// 完成全局初始化之后如果tab页不同，则在初始化切换
					if (_last_init_tab_index != tabControlMain.SelectedIndex)
					{
						InitSelectedTab(tabControlMain.SelectedIndex);
					}
				}
			}

			// This runs for every branch, including a failed open, so the title, saved settings
			// and status follow the real port state. The status text is "Open Port" in each case.
			Ctrl_Profile.ctrl.portOpen = Modbus_Poll.modbus.IsOpen();
			InitFormTitle();
			ini_write_modbus_all(Ctrl_Profile.ctrl.portOpen);
			Ctrl_Profile.ctrl.ctrlStatus = "Open Port";
			updateStatusLabel();
		}
		/// <summary>
		/// The factory page is appended last. Its index is 6 when the totalizer page is present and
		/// 5 otherwise, with 100 marking an absent totalizer page.
		/// </summary>
		private void enable_factory_ui()
		{
			// 临时添加的标定页面，不要出现在设定参数中
			this.tabControlMain.Controls.Add(tabPageFactory);

			if (Ctrl_Profile.ctrl.unitEnableTotalizer == true)
			{
				mainTabControl_index_Totalizer = 5;
				mainTabControl_index_Factory = 6;
			}
			else
			{
				mainTabControl_index_Totalizer = 100;
				mainTabControl_index_Factory = 5;
			}
			Ctrl_Profile.ctrl.factoryModeEnabled = true;

			// bFactoryMode stops aboutToolStripMenuItem_Click from calling this again, which would
			// add the page and the menu item a second time.
			bFactoryMode = true;

			checkBoxOut1_CTA.Visible = true;
			checkBoxOut2_CTA.Visible = true;
			label5.Visible = true;		//			label_FwVer
			labelInfo_CalUnit.Visible = true;
			label41.Visible = true;		//			label_InstVer
			labelInfo_Installation.Visible = true;

			// A new DAC calibration menu item is added on each call. The guard in the About
			// handler limits this to one.
			ToolStripMenuItem dynamicItem = new ToolStripMenuItem();
			dynamicItem.Name = "dynamicItem";
			dynamicItem.Tag = "Specify DAC Calibration Points";
			dynamicItem.Text = "Set DAC Calib Points";
			dynamicItem.Click += new System.EventHandler(this.Menu_Set_DAC_Points_ClickHandler);
			this.fileToolStripMenuItem.DropDownItems.Add(dynamicItem);

			this.label12.Visible = true;
			this.label_temperature_unit.Visible = true;
			this.textBox_temperature_offset.Visible = true;
		}
		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AboutBox aboutBox1 = new AboutBox();
			aboutBox1.ShowDialog();
			// 检查在About窗口中是否开启工厂模式
			if (bFactoryMode == false)
			{
				if (Ctrl_Profile.ctrl.factoryModeEnabled == true)
				{
					enable_factory_ui();
				}
			}
		}
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}
		private void LockTabStripMenuItem_CheckStateChanged(object sender, EventArgs e)
		{
			// The check state is mirrored into a plot flag; every state other than Checked gives
			// false.
			if (this.LockTabStripMenuItem.CheckState == System.Windows.Forms.CheckState.Checked)
				plot_lock_tab = true;
			else
				plot_lock_tab = false;
		}
		private void FreezePlotStripMenuItem_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.FreezePlotStripMenuItem.CheckState == System.Windows.Forms.CheckState.Checked)
				plot_lock_axis_x = true;
			else
				plot_lock_axis_x = false;
		}
		// 此处的this为MainForm
		private void Menu_Set_DAC_Points_ClickHandler(object sender, EventArgs e)
		{
			// Command 1 enters DAC mode. factoryCalibDacEnabled is set so that closing the port
			// later sends command 0 to leave it. The DAC points are loaded before the dialog
			// opens.
			if (Ctrl_Profile.ctrl.gth_factory_dac(1) == false)	// 进入DAC调节模式
			{
				AckAction("Modbus Error", "Enable Factory Mode Failed");
			}
			else
			{
				Ctrl_Profile.ctrl.factoryCalibDacEnabled = true;
				Ctrl_Profile.ctrl.LoadDACPoints();

				// 实例化并打开一个窗口
				SELDALIX.Calib.SetDAC dacSettingForm = new SELDALIX.Calib.SetDAC();
				dacSettingForm.ShowDialog();
			}
		}
		private void menu_line_unit_decode(ushort unitMask, ushort quantityMask)
		{
			ushort oMask = (ushort)(quantityMask ^ 0xffff);    // 按位取反为了方便
			oMask = (ushort)(oMask >> 1);

			output_cfg_display_line_number = (short)(oMask & 0x0003);
			oMask = (ushort)(oMask >> 3);

			// 解释line1对应的单位，此处命名基于 config 在此处添加代码同步更新
			menu_disp_unit_mask_line1 = menu_line_unit_init(unitMask, (ushort)(oMask & 0x000f));
			oMask = (ushort)(oMask >> 4);
			menu_disp_unit_mask_line2 = menu_line_unit_init(unitMask, (ushort)(oMask & 0x000f));
			oMask = (ushort)(oMask >> 4);
			menu_disp_unit_mask_line3 = menu_line_unit_init(unitMask, (ushort)(oMask & 0x000f));
		}
		private ushort menu_line_unit_init(ushort unit, ushort mask)
		{
			// Each mask bit that is 0 clears one field of the unit word: bit 0 clears bits 0-1,
			// bit 1 clears bits 2-5, bit 2 clears bits 6-7, and bit 3 clears bits 8-14. For
			// example, unit 0x0103 with mask 0x1 gives 0x0003.
			if ((mask & 0x0001) == 0)
				unit = (ushort)(unit & 0xfffc);
			if ((mask & 0x0002) == 0)
				unit = (ushort)(unit & 0xffc3);
			if ((mask & 0x0004) == 0)
				unit = (ushort)(unit & 0xff3F);
			if ((mask & 0x0008) == 0)
				unit = (ushort)(unit & 0x80ff);
			return unit;
		}
		private void timerDisplay_Enable()
		{
			// 查询站点更改
			if (Ctrl_Profile.ctrl.portOpen)
			{
				// A change is counted only when a previous ID was recorded (-1 means none) and it
				// differs from the current one. Only then is the last ID updated. Both branches
				// start the timer and refresh the title.
				bool stationIDIsChanged =
					((Ctrl_Profile.ctrl.unitTargetStationID_Last != -1) &&
						(Ctrl_Profile.ctrl.unitTargetStationID_Last != Ctrl_Profile.ctrl.unitTargetStationID));

				if (stationIDIsChanged)
				{
					timerDisplay.Start();					// 在此处也更改标题
					InitFormTitle();
					Ctrl_Profile.ctrl.unitTargetStationID_Last = Ctrl_Profile.ctrl.unitTargetStationID;
				}
				else
				{
					// 正常启动
					timerDisplay.Start();					// 在此处也更改标题
					InitFormTitle();
				}
			}
		}
		private void timerDisplay_Tick(object sender, EventArgs e)
		{
			// Polling is skipped while another connection attempt to the meter is under way.
			if (Modbus_Poll.modbus.TryOpenNow != true)
			{
				// Four floats are read from the output registers. fval[0] and fval[1] are the
				// channel values, and fval[3] is the CTA value used on the factory page and in the
				// plot.
				float[] fval = new float[4];

				// 读取数据
				if (Modbus_Poll.modbus.ReadFloat(Ctrl_Profile.ctrl.unitTargetStationID, Regs.output, (ushort)fval.Length, ref fval) == true)
				{
					// The display page needs no read beyond the common one; its labels are filled
					// by the plot step below.
					if (tabControlMain.SelectedIndex == mainTabControl_index_Display)
					{

					}
					else if (tabControlMain.SelectedIndex == mainTabControl_index_Factory)
					{
						ushort[] dataTemp = new ushort[4];
						// Four words are read from TB_ADC, and only word 2 is shown. It appears
						// raw, or as signed tenths of °C: 0xFF9C is read as -100 and shown as
						// "-10.0 °C".
						if (Modbus_Poll.modbus.ReadUInt16(Ctrl_Profile.ctrl.unitTargetStationID, Regs.TB_ADC, 4, ref dataTemp) == true)
						{
							if (_DisplayRawADC_Enable == true)
							{
								this.labelFat_Ts1.Text = dataTemp[2].ToString();
							}
							else
							{
								Int16 rawTemp = (Int16)dataTemp[2];
								this.labelFat_Ts1.Text = ((double)(rawTemp) / 10.0).ToString("F1") + " °C";
							}
						}
						this.labelFat_CTA.Text = fval[3].ToString("F3");
					}
					else if (tabControlMain.SelectedIndex != mainTabControl_index_Calib && tabControlMain.SelectedIndex == mainTabControl_index_Totalizer)
					{
						// 更新右上角的总流量做瞬时速度显示2～5
						float[] v2 = new float[2];
						// The velocity is shown as read. The volume rate is kept and shown
						// multiplied by totalizer_instant_unit_factor. Two 32-bit counters follow
						// in a separate read, so each read can fail on its own.
						if (Modbus_Poll.modbus.ReadFloat(Ctrl_Profile.ctrl.unitTargetStationID, Regs.Totalizer_velocity, 2, ref v2) == true)
						{
							totalizer_instant_volume_rate = v2[1];
							this.textBox_total1_velocity_rate.Text = v2[0].ToString();
							this.textBox_total1_volume_rate.Text = (totalizer_instant_volume_rate * totalizer_instant_unit_factor).ToString();
						}
						int[] v3 = new int[2];
						if (Modbus_Poll.modbus.ReadInt32(Ctrl_Profile.ctrl.unitTargetStationID, Regs.Totalizer1_counter, 2, ref v3) == true)
						{
							this.textBox_total1_accumulation_flow1.Text = v3[0].ToString();
							this.textBox_total1_accumulation_flow2.Text = v3[1].ToString();
						}
					}

					// 添加到绘图缓冲区
					if (_plot_init)
					{
						float[] plotDatas = new float[2];
						// The CTA value replaces a channel only in factory mode with that
						// channel's box checked. Otherwise both flags are reset, so display_ch1
						// and display_ch2 format normal values.
						if (bFactoryMode == true)
						{
							bDisplayCTA[0] = checkBoxOut1_CTA.Checked;
							bDisplayCTA[1] = checkBoxOut2_CTA.Checked;
						}
						else
						{
							bDisplayCTA[0] = false;
							bDisplayCTA[1] = false;
						}

						plotDatas[0] = bDisplayCTA[0] ? fval[3] : fval[0];
						plotDatas[1] = bDisplayCTA[1] ? fval[3] : fval[1];
						display_ch1(plotDatas[0]);
						display_ch2(plotDatas[1]);
						plot_add(plotDatas);
					}
				}
				else
				{
					// 超时了，跳出查询循环 先关闭定时器
					timerDisplay.Stop();
					InitFormTitle();

					// 如果处于计算部分，退出
					// tabPageFactory 由于计算期间无法切换，故不用检查和开启相关定时器
					if (tabControlMain.SelectedIndex == mainTabControl_index_Factory && Ctrl_Profile.ctrl.FatCalibModeID != -1)
						this.FatCalib_Disable();

					// A new link-check thread is started only if none is running. The thread
					// clears the flag itself when it ends.
					if (display_timer_enable == false)
					{
						display_timer_enable = true;
						display_timer_thread = new System.Threading.Thread(new System.Threading.ThreadStart(display_timer_link_check));
						display_timer_thread.Start();
					}
				}
			}
			else
			{
				// 如果正在通过其他方式与电表建立连接 则 不发送
			}
		}
		// 根据校准状态 确定是否showOut为CTA
		private void display_ch1(float value)
		{
			// When called off the UI thread, the call is re-run on it through Invoke. NaN is shown
			// as "N/A", a CTA value with three decimals, and any other value with the channel's
			// measurement format.
			if (this.InvokeRequired)
			{
				ui_cb_display cb_display = new ui_cb_display(display_ch1);
				this.Invoke(cb_display, new object[] { value });
				return;
			}
			if (!float.IsNaN(value))
			{
				labelValue1.Text = bDisplayCTA[0] ? value.ToString("F3") : value.ToString(meas_ch1_fmt);
			}
			else
			{
				labelValue1.Text = "N/A";
			}
		}
		// 根据校准状态 确定是否showOut为CTA
		private void display_ch2(float value)
		{
			if (this.InvokeRequired)
			{
				ui_cb_display cb_display = new ui_cb_display(display_ch2);
				this.Invoke(cb_display, new object[] { value });
				return;
			}
			if (!float.IsNaN(value))
			{
				labelValue2.Text = bDisplayCTA[1] ? value.ToString("F3") : value.ToString(meas_ch2_fmt);
			}
			else
			{
				labelValue2.Text = "N/A";
			}
		}
		private void checkBoxOut1_CTA_CheckedChanged(object sender, EventArgs e)
		{
			// 修改显示
			bDisplayCTA[0] = checkBoxOut1_CTA.Checked;
			// The label, the plot channel name and unit, and the series legend are all switched
			// together; the legend omits the " [unit]" part when the unit is empty.
			labelQuantity1.Text = bDisplayCTA[0] ? "CTA\nVolt" : strMeasures[0];
			// 修改绘图表示
			if (checkBoxOut1_CTA.Checked)
			{
				_plot_ch_name[0] = ("CTA");
				_plot_ch_unit[0] = ("Volt");
			}
			else
			{
				_plot_ch_name[0] = output_quantity_list[meas_ch1_index];
				_plot_ch_unit[0] = output_unit_list[meas_ch1_index];
			}
			// 更新name
			plot_chart.Series[0].Name = get_local_string("Fat_OUT") + 1.ToString() + " " + _plot_ch_name[0] + (_plot_ch_unit[0] == "" ? "" : " [" + _plot_ch_unit[0] + "]");
			// 更新y2
			plot_axis_y2(_plot_axis_y2);
			// 此处要更新timerDisplay功能
			timerDisplay_Tick(null, null);
		}
		private void checkBoxOut2_CTA_CheckedChanged(object sender, EventArgs e)
		{
			// 修改显示
			bDisplayCTA[1] = checkBoxOut2_CTA.Checked;
			labelQuantity2.Text = bDisplayCTA[1] ? "CTA\nVolt" : strMeasures[1];

			// 修改绘图表示
			if (checkBoxOut2_CTA.Checked)
			{
				_plot_ch_name[1] = ("CTA");
				_plot_ch_unit[1] = ("Volt");
			}
			else
			{
				_plot_ch_name[1] = output_quantity_list[meas_ch2_index];
				_plot_ch_unit[1] = output_unit_list[meas_ch2_index];
			}
			// 更新name
			plot_chart.Series[1].Name = get_local_string("Fat_OUT") + 2.ToString() + " " + _plot_ch_name[1] + (_plot_ch_unit[1] == "" ? "" : " [" + _plot_ch_unit[1] + "]");
			// 更新y2
			plot_axis_y2(_plot_axis_y2);
			// 此处要更新timerDisplay功能
			timerDisplay_Tick(null, null);
		}
		// 在任意线程中显示title
		private void display_title(string value)
		{
			// This can be reached from the link-check thread through InitFormTitle, so the form
			// text is set only on the UI thread.
			if (this.InvokeRequired)
			{
				ui_cb_title cb_title = new ui_cb_title(display_title);
				this.Invoke(cb_title, new object[] { value });
				return;
			}
			this.Text = value;
		}
		private void display_timer(bool state)
		{
			if (this.InvokeRequired)
			{
				ui_cb_timer cb_timer = new ui_cb_timer(display_timer);
				this.Invoke(cb_timer, new object[] { state });
				return;
			}
			// The link-check thread starts the Windows Forms timer through this method, so the
			// timer is always enabled on the UI thread that owns it.
			this.timerDisplay.Enabled = state;
		}
		// Waits for the link check thread to end. Messages are pumped meanwhile, since the thread
		// may be waiting in Invoke for this (the UI) thread.
		private void display_timer_thread_join()
		{
			// Join is retried every 10 ms with DoEvents in between. Other UI events can therefore
			// run re-entrantly while the wait lasts.
			while (!display_timer_thread.Join(10))
				Application.DoEvents();
		}
		private void display_timer_link_check()
		{
			int center_timer_init = 0;
			while (display_timer_enable)
			{
				center_timer_init++;
				// n % 1 is 0 for every n, so the status probe is sent on each pass of the loop.
				center_timer_init %= 1;
				if (center_timer_init == 0)
				{
					// 自动查询是否存活
					ushort[] temp = new ushort[1];
					// One status register is read with function code 3. On success, the factory
					// lock command is sent, the timer is re-enabled on the UI thread and the title
					// is refreshed. The loop also ends when a menu handler clears
					// display_timer_enable.
					if (Modbus_Poll.modbus.SendFc3(Ctrl_Profile.ctrl.unitTargetStationID, Regs.System_status, 1, ref temp) == true)
					{
						Ctrl_Profile.ctrl.gth_factory_unlock();
						// 成功就退出循环打开定时器
						display_timer(true);
						InitFormTitle();
						break;
					}
				}
				else
				{
					if (Ctrl_Profile.ctrl.portOpen == false)
					{
						break;
					}
				}
				// 延时 1s
				System.Threading.Thread.Sleep(1000);
			}
			// 自动清零，当定时器自动开启时，恢复自动重连功能，False文档
			// 尽管文档如此，timerDisplay_Tick功能会首先检查电表连接状态
			// 如果文档为真，则说明电表连接失败（此为必要条件）。
			// 电表连接失败会关闭timeDisplay定时器，同长退出此函数。也只有这样，
			// 才能开启链路检查（开启链路检查，也一定会建立新连接）
			display_timer_enable = false;
		}
		/*-------------------------------
			基于MainForm的Coding功能
		-------------------------------*/
		private int row2pos(int row)
		{
			// Rows are 30 units apart starting at 10, so row 2 sits at 70.
			return 10 + row * 30;
		}
		/// <summary>
		/// Both conversions are their own inverse. PVAL maps 0↔3 and 1↔2; MULTI maps 0↔4 and 1↔3,
		/// with 2 unchanged.
		/// </summary>
		private int cfgConvPVAL(int value)
		{ return 3 - value; }
		private int cfgConvMULTI(int value)
		{ return 4 - value; }
		// index 从 1 开始 注意 register, witch index from 0
		private int cfgConvIndexFw2Ui(int value)
		{ return value - 1; }
		private int cfgConvIndexUi2Fw(int value)
		{ return value + 1; }

		private void cfgFuncIN(int value)
		{
			// IN值主动变化后自动判定单位的显示内容进行调整
			cfgLINE.SetMask(value < 3 ? 7 : 3, -1);
			// 以下三个不是通用选项，也是目前界面上写死的逻辑。
			if (value == 3)
			{
				// 如果IN改为PULS，要强制改变 LOWC 的属性
				cfgLOWC.Enable(false);
				cfgRESP.Enable(false);
			}
			else
			{
				cfgLOWC.Enable(true);
				cfgRESP.Enable(true);
			}
			if (value == 0)
			{
				cfgDILO.Enable(true);
				cfgDIHI.Enable(true);
				cfgRANG_IA.Enable(true);
				cfgRANG_IV.Enable(false);
				cfgFRLO.Enable(false);
				cfgFRHI.Enable(false);
				cfgPVAL.Enable(false);
				cfgUNIT_P.Enable(false);
			}
			else if (value == 1)
			{
				cfgDILO.Enable(true);
				cfgDIHI.Enable(true);
				cfgRANG_IA.Enable(false);
				cfgRANG_IV.Enable(true);
				cfgFRLO.Enable(false);
				cfgFRHI.Enable(false);
				cfgPVAL.Enable(false);
				cfgUNIT_P.Enable(false);
			}
			else if (value == 2)
			{
				cfgDILO.Enable(true);
				cfgDIHI.Enable(true);
				cfgRANG_IA.Enable(false);
				cfgRANG_IV.Enable(false);
				cfgFRLO.Enable(true);
				cfgFRHI.Enable(true);
				cfgPVAL.Enable(false);
				cfgUNIT_P.Enable(false);
			}
			else if (value == 3)
			{
				cfgDILO.Enable(false);
				cfgDIHI.Enable(false);
				cfgRANG_IA.Enable(false);
				cfgRANG_IV.Enable(false);
				cfgFRLO.Enable(false);
				cfgFRHI.Enable(false);
				cfgPVAL.Enable(true);
				cfgUNIT_P.Enable(true);
			}
			else if (value == 4)
			{
				// 协议栈只读，不能修改范围，但还是可以修改值
				cfgDILO.Enable(false);
				cfgDIHI.Enable(false);
				cfgRANG_IA.Enable(false);
				cfgRANG_IV.Enable(false);
				cfgFRLO.Enable(false);
				cfgFRHI.Enable(false);
				cfgPVAL.Enable(false);
				cfgUNIT_P.Enable(false);
				// modser
				cfgMODE.Enable(true);
				cfgADDR_MA.Enable(true);
				cfgRTYP.Enable(true);
				cfgSWAP.Enable(true);
				cfgFACT.Enable(true);
				// For value 4 the Modbus controls are enabled, then MODE and RTYP reapply their
				// own dependent visibility and enabled states.
				cfgFuncMODE(cfgMODE.ValueGet());
				cfgFuncRTYP(cfgRTYP.ValueGet());
			}
			// 附属关系
			if (value != 4)
			{
				// 统一禁止其他的选项
				cfgMODE.Enable(false);
				cfgADDR_MA.Enable(false);
				cfgRTYP.Enable(false);
				cfgSWAP.Enable(false);
				cfgFACT.Enable(false);
				cfgID_MA.Enable(false);
				cfgBAUD_MA.Enable(false);
				cfgPCHK_MA.Enable(false);
				cfgSTOP_MA.Enable(false);
				cfgID.Enable(false);
				cfgBAUD.Enable(false);
				cfgPCHK.Enable(false);
				cfgSTOP.Enable(false);
			}
			cfgUNIT_R.Enable(value != 3);
			// UNIT_R is enabled unless the input is 3. Its current value is reapplied so AREA and
			// PF follow it.
			cfgFuncUNIT_R(cfgUNIT_R.ValueGet());
		}
		private void cfgFuncDECP_R(int value)
		{
			// The decimal-point setting is pushed to every numeric field that shows a reading in
			// the same scale.
			cfgDILO.SetDP(value);
			cfgDIHI.SetDP(value);
			cfgAOLO.SetDP(value);
			cfgAOHI.SetDP(value);
			cfgLOWC.SetDP(value);
			cfgSP_R1.SetDP(value);
			cfgHYS_R1.SetDP(value);
		}
		private void cfgFuncDECP_T(int value)
		{
			cfgSP_T1.SetDP(value);
			cfgHYS_T1.SetDP(value);
		}
		// 非工厂模式
		// 官方描述： Modbus主、从模式选择
		// 用户连接Modbus主、从的通讯模式，需设定MODE值
		// 客户代码：COMM 0x42
		// MODE=0			// Modbus主站模式
		//	ID_MA 1
		//  SP_MA 6
		//  PC_MA 0
		//  ST_MA 0/1
		// MODE=1			// Modbus从站模式
		//  ADDR 1
		//  SP 6
		//  PC 0
		//  ST 0/1
		// 客户定义
		//  FACT
		// 工厂模式
		// 协议栈
		// Client
		//	ID_MA 1
		//  BAUD_MA 6
		//  PCHK_MA 0
		//  STOP_MA 0/1
		//
		// Slpave 
		//  ADDR 1
		//  BAUD 6
		//  PCHK 0
		//  STOP 0/1
		// rtype
		//
		private void cfgFuncMODE(int value)
		{
			// 根据描述调整可操作参数
			if (value == 0)
			{
				// MODE 0 shows and enables the _MA fields, including ADDR_MA. Any other value
				// shows the plain fields and disables the _MA ones.
				cfgID_MA.Visible(true);
				cfgBAUD_MA.Visible(true);
				cfgPCHK_MA.Visible(true);
				cfgSTOP_MA.Visible(true);
				cfgID.Visible(false);
				cfgBAUD.Visible(false);
				cfgPCHK.Visible(false);
				cfgSTOP.Visible(false);

				cfgID_MA.Enable(true);
				cfgBAUD_MA.Enable(true);
				cfgPCHK_MA.Enable(true);
				cfgSTOP_MA.Enable(true);
				cfgADDR_MA.Enable(true);

				cfgID.Enable(false);
				cfgBAUD.Enable(false);
				cfgPCHK.Enable(false);
				cfgSTOP.Enable(false);
			}
			else
			{
				cfgID_MA.Visible(false);
				cfgBAUD_MA.Visible(false);
				cfgPCHK_MA.Visible(false);
				cfgSTOP_MA.Visible(false);

				cfgID.Visible(true);
				cfgBAUD.Visible(true);
				cfgPCHK.Visible(true);
				cfgSTOP.Visible(true);
				cfgID_MA.Enable(false);
				cfgBAUD_MA.Enable(false);
				cfgPCHK_MA.Enable(false);
				cfgSTOP_MA.Enable(false);
				cfgADDR_MA.Enable(false);

				cfgID.Enable(true);
				cfgBAUD.Enable(true);
				cfgPCHK.Enable(true);
				cfgSTOP.Enable(true);
			}
		}
		private void cfgFuncRTYP(int value)
		{
			// SWAP is enabled only for RTYP 2 and above.
			cfgSWAP.Enable(value >= 2);
		}

		private void cfgFuncUNIT_R(int value)
		{
			// AREA and PF are enabled only for UNIT_R 0 or 1.
			bool cond = value < 2;

			cfgAREA.Enable(cond);
			cfgPF.Enable(cond);
		}
		private void cfgFuncDILO(int value)
		{
			// The analog output limits follow the display limits whenever those change.
			cfgAOLO.ValueSet(value);
		}
		private void cfgFuncDIHI(int value)
		{
			cfgAOHI.ValueSet(value);
		}

		// 继电器1
		private void cfgFuncFUN_R1(int value)
		{
			// SP + HYS --> ON + OFF
			// SP + HYS --> ON + OFF
			if (value == 0)
			{
				cfgSP_R1.Visible(true);
				cfgHYS_R1.Visible(true);
				cfgSP_T1.Visible(false);
				cfgHYS_T1.Visible(false);

				cfgSP_R1.Enable(true);
				cfgHYS_R1.Enable(true);
				cfgSP_T1.Enable(false);
				cfgHYS_T1.Enable(false);
			}
			else
			{
				cfgSP_R1.Visible(false);
				cfgHYS_R1.Visible(false);
				cfgSP_T1.Visible(true);
				cfgHYS_T1.Visible(true);

				cfgSP_R1.Enable(false);
				cfgHYS_R1.Enable(false);
				cfgSP_T1.Enable(true);
				cfgHYS_T1.Enable(true);
			}
		}
		// OA、0~20mA、4~20mA
		// OV、1~5V
		private void cfgFuncTYPE_AO(int value)
		{
			// Type 0 enables the current range and error output, then reapplies the range's error
			// mask. Any other value enables only the voltage range.
			if (value == 0)
			{
				cfgRANG_OA.Enable(true);
				cfgERR_AO.Enable(true);
				cfgRANG_OV.Enable(false);
				cfgFuncRANG_OA(cfgRANG_OA.ValueGet());
			}
			else
			{
				cfgRANG_OA.Enable(false);
				cfgERR_AO.Enable(false);
				cfgRANG_OV.Enable(true);
			}
		}
		private void cfgFuncRANG_OA(int value)
		{
			// Range 0 limits the error output options to mask 13. Other ranges use mask 11.
			cfgERR_AO.SetMask((value == 0) ? 13 : 11, -1);
		}

		// lockup
		private void cfgFuncPASS_EN(int value)
		{
			// The password field is enabled only when PASS_EN is nonzero.
			cfgPASS.Enable(value != 0);
		}

		// DIM 这个是计量单位（仪表中的DIM）
		private void cfgFuncTYPE(int value)
		{
		}
		private int cfgUtilGetDP()
		{
			cfgIN.ValueGet();
			return 2;
		}
		private void cfgUtil_ui_to_buffer()
		{
			// 1
			cfgIN.ValueWrite();
			cfgDECP_R.ValueWrite();
			cfgDILO.ValueWrite();
			cfgDIHI.ValueWrite();
			cfgUNIT_R.ValueWrite();
			cfgTIME_R.ValueWrite();

			cfgRANG_IA.ValueWrite();
			cfgRANG_IV.ValueWrite();
			cfgFRLO.ValueWrite();
			cfgFRHI.ValueWrite();
			cfgPVAL.ValueWrite();
			cfgUNIT_P.ValueWrite();

			// 2
			cfgMODE.ValueWrite();
			cfgID_MA.ValueWrite();
			cfgBAUD_MA.ValueWrite();
			cfgPCHK_MA.ValueWrite();
			cfgSTOP_MA.ValueWrite();
			cfgADDR_MA.ValueWrite();
			cfgID.ValueWrite();
			cfgBAUD.ValueWrite();
			cfgPCHK.ValueWrite();
			cfgSTOP.ValueWrite();
			cfgRTYP.ValueWrite();
			cfgSWAP.ValueWrite();
			cfgFACT.ValueWrite();
			{
				cfgID_MA.ValueWrite();
				cfgBAUD_MA.ValueWrite();
				cfgPCHK_MA.ValueWrite();
				cfgSTOP_MA.ValueWrite();
			}
			// 3
			cfgDECP_T.ValueWrite();
			cfgUNIT_T.ValueWrite();
			cfgAREA.ValueWrite();
			cfgPF.ValueWrite();

			// 4
			cfgTYPE_AO.ValueWrite();
			cfgAOLO.ValueWrite();
			cfgAOHI.ValueWrite();
			cfgRANG_OA.ValueWrite();
			cfgERR_AO.ValueWrite();
			cfgRANG_OV.ValueWrite();

			// 5
			cfgRESP.ValueWrite();
			cfgLINE.ValueWrite();
			cfgLOWC.ValueWrite();
			cfgFUN_R1.ValueWrite();
			cfgSP_R1.ValueWrite();
			cfgSP_T1.ValueWrite();
			cfgALM_R1.ValueWrite();
			cfgHYS_R1.ValueWrite();
			cfgHYS_T1.ValueWrite();
			cfgERR_R1.ValueWrite();
			cfgON_R1.ValueWrite();
			cfgOFF_R1.ValueWrite();
			cfgLIGHT.ValueWrite();

			// 6
			cfgPASS_EN.ValueWrite();
			cfgPASS.ValueWrite();

			// 7
			cfgPAUSE.ValueWrite();
		}
		private void CfgUI_Read()
		{
		}
		private void CfgUI_Write()
		{
		}
	}
}
