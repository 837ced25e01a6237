/*
 * Drives a live multi-channel time chart on the form. plot_add appends one reading per channel as
 * a point labelled with the clock time. It keeps a rolling window of at most
 * PLOT_DATA_POINTS_MAXIMUM points, with a parallel list of timestamps, and can average readings
 * into a comma-separated log. After each reading, plot_scale_view_x moves the X view to the newest
 * points and plot_scale_view_y picks the Y range in one of three modes, chooses a label format
 * through plot_get_formatter and mirrors the limits into two numeric boxes. plot_clear leaves one
 * invisible placeholder point per series and sets _plot_empty, which plot_add and plot_axis_y2
 * check; most setters return early until _plot_init is set. The chart can be copied to the
 * clipboard as an image or written to a comma-separated file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Does nothing until the chart is initialised. Each series keeps exactly one point rather
        /// than being emptied, and plot_add removes that point at index 0 while _plot_empty is set.
        /// </summary>
        private void plot_clear()
        {
            if (this._plot_init)
            {
                for (int i = 0; i < this._plot_channel_num; i++)
                {
                    this.plot_chart.Series[i].Points.Clear();
                    // The placeholder has the X text "00:00:00", a NaN Y value, a blank axis label
                    // and the chart's background colour, so it does not show.
                    this.plot_chart.Series[i].Points.AddXY("00:00:00", double.NaN);
                    this.plot_chart.Series[i].Points[0].AxisLabel = " ";
                    this.plot_chart.Series[i].Points[0].Color = this.plot_chart.BackColor;
                }
                // Timestamps and both counters return to zero together. plot_export_to_file writes
                // _plot_data_counter rows, so a cleared chart exports only its header.
                this._plot_data_time.Clear();
                this._plot_data_counter = 0;
                this._plot_data_view_counter = 0;
                // The Y mode is saved because the reset below briefly forces manual mode.
                int plot_scale_view_y_type = this._plot_scale_view_y_type;
                // With zero points, plot_scale_view_x zooms X to positions 1 through
                // _plot_scale_view_x_count and then re-evaluates Y in the current mode.
                this.plot_scale_view_x();
                // In manual mode the user's limits are kept. Any other mode has its limits, the
                // secondary axis limits and both numeric boxes reset to the defaults.
                if (this._plot_scale_view_y_type != PLOT_ZOOM_AXISY_MANUAL)
                {
                    this.plot_chart.ChartAreas[0].AxisY2.Maximum = this._plot_scale_view_y_max_default;
                    this.plot_chart.ChartAreas[0].AxisY2.Minimum = this._plot_scale_view_y_min_default;
                    // The flag is raised around these programmatic text changes, as
                    // plot_scale_view_y also does around its own updates of the same boxes.
                    this._plot_direct_set_text = true;
                    this.plot_numericUpDownYUpper.Text = this._plot_scale_view_y_max_default.ToString("F0");
                    this.plot_numericUpDownYLower.Text = this._plot_scale_view_y_min_default.ToString("F0");
                    this._plot_direct_set_text = false;
                    this._plot_scale_view_y_max = this._plot_scale_view_y_max_default;
                    this._plot_scale_view_y_min = this._plot_scale_view_y_min_default;
                    // Forcing manual mode makes plot_scale_view_y apply the default limits just
                    // stored to the primary axis and skip its numeric-box sync, which only runs
                    // outside manual mode.
                    this._plot_scale_view_y_type = PLOT_ZOOM_AXISY_MANUAL;
                    this.plot_scale_view_y();
                    this.plot_numericUpDownYUpper.DecimalPlaces = 0;
                    this.plot_numericUpDownYLower.DecimalPlaces = 0;
                    this._plot_scale_view_y_type = plot_scale_view_y_type;
                }
                // _plot_empty tells plot_add to drop the placeholder and tells plot_axis_y2 to
                // apply the Y range as in manual mode.
                this._plot_empty = true;
            }
        }

        /// <summary>
        /// Renames every series and caches the names and units for axis titles and label formats.
        /// It is ignored unless the chart is initialised and both arrays hold exactly one entry per
        /// channel. A series name is the localised "Fat_OUT" text, the 1-based channel number, a
        /// space, the name and, for a non-empty unit, the unit in brackets: index 0 with name
        /// "Temp" and unit "C" ends in "1 Temp [C]".
        /// </summary>
        private void plot_change_channel_name(string[] ChannelName, string[] ChannelUnit)
        {
            if (!this._plot_init || ChannelName.Length != this._plot_channel_num || ChannelName.Length != ChannelUnit.Length)
            {
                return;
            }
            for (int i = 0; i < this._plot_channel_num; i++)
            {
                this._plot_ch_name[i] = ChannelName[i];
                this._plot_ch_unit[i] = ChannelUnit[i];
                this.plot_chart.Series[i].Name = this.get_local_string("Fat_OUT") + (i + 1).ToString() + " " + ChannelName[i] + ((ChannelUnit[i] == "") ? "" : (" [" + ChannelUnit[i] + "]"));
            }
            // Re-applies the current axis layout so the Y titles pick up the new names. This also
            // rescales Y, which reads the cached units for the label formats.
            this.plot_axis_y2(this._plot_axis_y2);
        }

        /// <summary>
        /// Colours one series and, for index 0 or 1, the labels and major grid of the primary or
        /// secondary axis respectively. The series is only touched when the index is below the
        /// channel count, but the axis colouring for index 1 does not depend on that count.
        /// </summary>
        private void plot_change_channel_color(int ChannelIndex, Color ChannelColor)
        {
            if (!this._plot_init)
            {
                return;
            }
            if (ChannelIndex < this._plot_channel_num)
            {
                this.plot_chart.Series[ChannelIndex].Color = ChannelColor;
            }
            if (ChannelIndex == 0)
            {
                this.plot_chart.ChartAreas[0].AxisY.LabelStyle.ForeColor = ChannelColor;
                this.plot_chart.ChartAreas[0].AxisY.MajorGrid.LineColor = ChannelColor;
                return;
            }
            if (ChannelIndex == 1)
            {
                this.plot_chart.ChartAreas[0].AxisY2.LabelStyle.ForeColor = ChannelColor;
                this.plot_chart.ChartAreas[0].AxisY2.MajorGrid.LineColor = ChannelColor;
            }
        }

        /// <summary>
        /// Same effect as plot_change_channel_color with index 0, without the index check.
        /// </summary>
        private void plot_change_channel1_color(Color ChannelColor)
        {
            if (!this._plot_init)
            {
                return;
            }
            this.plot_chart.Series[0].Color = ChannelColor;
            this.plot_chart.ChartAreas[0].AxisY.LabelStyle.ForeColor = ChannelColor;
            this.plot_chart.ChartAreas[0].AxisY.MajorGrid.LineColor = ChannelColor;
        }

        /// <summary>
        /// Only acts with exactly two channels, the layout in which series 1 alone sits on the
        /// secondary axis; with any other count it returns without change.
        /// </summary>
        private void plot_change_channel2_color(Color ChannelColor)
        {
            if (!this._plot_init || this._plot_channel_num != 2)
            {
                return;
            }
            this.plot_chart.Series[1].Color = ChannelColor;
            this.plot_chart.ChartAreas[0].AxisY2.LabelStyle.ForeColor = ChannelColor;
            this.plot_chart.ChartAreas[0].AxisY2.MajorGrid.LineColor = ChannelColor;
        }

        /// <summary>
        /// Places the series on the primary and secondary Y axes and sets the axis titles, storing
        /// the choice in _plot_axis_y2 so callers such as plot_change_channel_name can re-apply it.
        /// With the secondary axis on, channel 0 stays primary. With two channels, series 1 moves
        /// to a titled secondary axis; with three or more, all later series share it untitled; with
        /// one channel it stays disabled. With it off, every series is primary and the primary axis
        /// is titled only for a single channel. Names appear as titles only while
        /// _plot_axis_y_title is set.
        /// </summary>
        private void plot_axis_y2(bool on)
        {
            if (!this._plot_init)
            {
                return;
            }
            this._plot_axis_y2 = on;
            if (on)
            {
                this.plot_chart.ChartAreas[0].AxisY.Title = ((this._plot_axis_y_title == true) ? this._plot_ch_name[0] : "");
                this.plot_chart.Series[0].YAxisType = AxisType.Primary;
                if (this._plot_channel_num == 1)
                {
                    this.plot_chart.ChartAreas[0].AxisY2.Title = ((this._plot_axis_y_title == true) ? this._plot_ch_name[1] : "");
                    this.plot_chart.ChartAreas[0].AxisY2.Enabled = AxisEnabled.False;
                }
                else
                {
                    if (this._plot_channel_num == 2)
                    {
                        this.plot_chart.ChartAreas[0].AxisY2.Title = ((this._plot_axis_y_title == true) ? this._plot_ch_name[1] : "");
                        this.plot_chart.ChartAreas[0].AxisY2.Enabled = AxisEnabled.True;
                        this.plot_chart.Series[1].YAxisType = AxisType.Secondary;
                    }
                    else
                    {
                        this.plot_chart.ChartAreas[0].AxisY2.Title = "";
                        this.plot_chart.ChartAreas[0].AxisY2.Enabled = AxisEnabled.True;
                        for (int i = 1; i < this._plot_channel_num; i++)
                        {
                            this.plot_chart.Series[i].YAxisType = AxisType.Secondary;
                        }
                    }
                }
            }
            else
            {
                if (this._plot_channel_num == 1)
                {
                    this.plot_chart.ChartAreas[0].AxisY.Title = ((this._plot_axis_y_title == true) ? this._plot_ch_name[0] : "");
                }
                else
                {
                    this.plot_chart.ChartAreas[0].AxisY.Title = "";
                }
                this.plot_chart.ChartAreas[0].AxisY2.Enabled = AxisEnabled.False;
                this.plot_chart.Series[0].YAxisType = AxisType.Primary;
                for (int j = 1; j < this._plot_channel_num; j++)
                {
                    this.plot_chart.Series[j].YAxisType = AxisType.Primary;
                }
            }
            this.plot_adjust_area();
            // While only the NaN placeholder is present, Y is applied as in manual mode, from the
            // stored limits, and the saved mode is restored afterwards. Once data exists, the
            // current mode decides.
            if (this._plot_empty)
            {
                int plot_scale_view_y_type = this._plot_scale_view_y_type;
                this._plot_scale_view_y_type = PLOT_ZOOM_AXISY_MANUAL;
                this.plot_scale_view_y();
                this._plot_scale_view_y_type = plot_scale_view_y_type;
                return;
            }
            this.plot_scale_view_y();
        }

        /// <summary>
        /// The flag is stored even before initialisation. plot_axis_y2 then rewrites both Y titles
        /// from it, or returns early on an uninitialised chart.
        /// </summary>
        private void plot_axis_y_title(bool on)
        {
            this._plot_axis_y_title = on;
            this.plot_adjust_area();
            this.plot_axis_y2(this._plot_axis_y2);
        }

        /// <summary>
        /// The flag is stored before the initialisation check, so an early choice is kept in
        /// _plot_axis_x_title; the title text itself is only applied to an initialised chart.
        /// </summary>
        private void plot_axis_x_title(bool on)
        {
            this._plot_axis_x_title = on;
            this.plot_adjust_area();
            if (!this._plot_init)
            {
                return;
            }
            if (on)
            {
                this.plot_chart.ChartAreas[0].AxisX.Title = this.get_local_string("Plot_Time");
                return;
            }
            this.plot_chart.ChartAreas[0].AxisX.Title = "";
        }

        /// <summary>
        /// Stores the choice first, then shows or hides the first legend once the chart is
        /// initialised.
        /// </summary>
        private void plot_legend(bool on)
        {
            this._plot_legend = on;
            if (!this._plot_init)
            {
                return;
            }
            this.plot_chart.Legends[0].Enabled = on;
        }

        /// <summary>
        /// The body is empty, so the calls from the axis and title setters have no effect.
        /// </summary>
        private void plot_adjust_area()
        {
        }

        /// <summary>
        /// Appends one reading; datas needs at least one value per channel, indexed by channel. The
        /// X value is the wall-clock time as HH:mm:ss text and serves as the point's label. With
        /// string X values the chart places points by index, so the X axis counts points from 1,
        /// which is what plot_scale_view_x zooms over.
        /// </summary>
        private void plot_add(float[] datas)
        {
            if (!this._plot_init)
            {
                return;
            }
            DateTime now = DateTime.Now;
            string xValue = now.ToString("HH:mm:ss");
            // The first reading after plot_clear removes the placeholder from every series and
            // sets the secondary axis limits back to NaN, so the chart scales that axis
            // automatically again.
            if (this._plot_empty)
            {
                for (int i = 0; i < this._plot_channel_num; i++)
                {
                    this.plot_chart.Series[i].Points.RemoveAt(0);
                }
                this.plot_chart.ChartAreas[0].AxisY2.Maximum = double.NaN;
                this.plot_chart.ChartAreas[0].AxisY2.Minimum = double.NaN;
                this._plot_empty = false;
            }
            // Rolling window: once PLOT_DATA_POINTS_MAXIMUM points are held, the oldest point of
            // every series and the oldest timestamp are dropped and the counter stays at the
            // maximum. Before that, the counter grows by one. Points and timestamps stay
            // index-aligned, which plot_export_to_file relies on.
            if (this._plot_data_counter >= PLOT_DATA_POINTS_MAXIMUM)
            {
                for (int j = 0; j < this._plot_channel_num; j++)
                {
                    this.plot_chart.Series[j].Points.RemoveAt(0);
                }
                if (this._plot_data_time.Count > 0)
                {
                    this._plot_data_time.RemoveAt(0);
                }
            }
            else
            {
                this._plot_data_counter++;
            }
            if (this.plot_lock_axis_x)
            {
                if (this._plot_data_counter < 1)
                {
                    this._plot_data_view_counter = this._plot_data_counter;
                }
            }
            else
            {
                this._plot_data_view_counter = this._plot_data_counter;
            }
            this._plot_data_time.Add(now);
            for (int k = 0; k < this._plot_channel_num; k++)
            {
                this.plot_chart.Series[k].Points.AddXY(xValue, new object[] { datas[k] });
            }
            if (this._plot_logger_enable)
            {
                bool ok = true;
                // After 65536 logged rows plot_log_close_open runs first; when it returns false
                // this reading is neither buffered nor logged.
                if (this._plot_logger_data_counter >= PLOT_LOGGER_DATA_MAXIMUM)
                {
                    ok = this.plot_log_close_open();
                }
                if (ok)
                {
                    // Readings are summed per channel over _plot_logger_interval calls. A NaN
                    // reading is replaced by that channel's last valid reading. With an interval
                    // of 5 and readings 1, 2, NaN, 4, 5, the NaN counts as 2, the sum is 14 and
                    // the logged average is 2.8.
                    for (int l = 0; l < this._plot_channel_num; l++)
                    {
                        if (float.IsNaN(datas[l]))
                        {
                            this._plot_logger_buffer[l] += this._plot_logger_last_data[l];
                        }
                        else
                        {
                            this._plot_logger_buffer[l] += (double)datas[l];
                            this._plot_logger_last_data[l] = (double)datas[l];
                        }
                    }
                    this._plot_logger_buffer_index++;
                    // Each full block writes one row: a line break first, then the time of the
                    // block's last reading as yyyy/MM/dd HH:mm:ss, then one comma-separated
                    // average per channel. The buffers are then cleared, the row is counted toward
                    // PLOT_LOGGER_DATA_MAXIMUM and the writer is flushed.
                    if (this._plot_logger_buffer_index >= this._plot_logger_interval)
                    {
                        this._plot_logger_sw.WriteLine();
                        this._plot_logger_sw.Write(string.Format("{0:yyyy/MM/dd HH:mm:ss}", now));
                        for (int m = 0; m < this._plot_channel_num; m++)
                        {
                            this._plot_logger_sw.Write(',');
                            double average = this._plot_logger_buffer[m] / this._plot_logger_interval;
                            // The average can still be NaN, for example when the value substituted
                            // for NaN readings is itself NaN; it is then written as the text NaN.
                            if (double.IsNaN(average))
                            {
                                this._plot_logger_sw.Write("NaN");
                            }
                            else
                            {
                                this._plot_logger_sw.Write(average);
                            }
                            this._plot_logger_buffer[m] = 0.0;
                        }
                        this._plot_logger_buffer_index = 0;
                        this._plot_logger_data_counter++;
                        this._plot_logger_sw.Flush();
                    }
                }
            }
            // The X view follows the new point, and the Y range is re-evaluated for the data now
            // in view.
            this.plot_scale_view_x();
            this.plot_scale_view_y();
        }

        /// <summary>
        /// Steps to the next chart type and wraps to the first; with three types the index runs 0,
        /// 1, 2, 0.
        /// </summary>
        private void plot_chart_type_sw()
        {
            this._plot_chart_type_id++;
            if (this._plot_chart_type_id >= this.PLOT_CHART_TYPE.Length)
            {
                this._plot_chart_type_id = 0;
            }
            this.plot_chart_type(this._plot_chart_type_id);
        }
        /// <summary>
        /// Applies the type to every series with a 2-pixel line. type_id must be a valid index into
        /// PLOT_CHART_TYPE. Unlike plot_chart_type_sw, this method does not change
        /// _plot_chart_type_id.
        /// </summary>
        private void plot_chart_type(int type_id)
        {
            if (!this._plot_init)
            {
                return;
            }
            for (int i = 0; i < this._plot_channel_num; i++)
            {
                this.plot_chart.Series[i].ChartType = this.PLOT_CHART_TYPE[type_id];
                this.plot_chart.Series[i].BorderWidth = 2;
            }
        }

        /// <summary>
        /// Sets the X window width from the PLOT_ZOOM_AXISX_SCALE table. The stored count is the
        /// table entry plus one, so an entry of 60 gives 61, which plot_scale_view_x turns into a
        /// 60-point sliding window.
        /// </summary>
        private void plot_scale_view_x_id(int scale_view_id)
        {
            this._plot_scale_view_x_count = this.PLOT_ZOOM_AXISX_SCALE[scale_view_id] + 1;
            this.plot_scale_view_x();
        }

        /// <summary>
        /// Works in point positions counted from 1, not in time. Once more points are held than
        /// _plot_scale_view_x_count, the view ends at the newest point and starts count - 2
        /// positions earlier: with count 61 and 100 points it spans 41 to 100. Until then it spans
        /// 1 to count, so the window keeps its width while it fills.
        /// </summary>
        private void plot_scale_view_x()
        {
            if (!this._plot_init)
            {
                return;
            }
            int view_min;
            int view_max;
            if (this._plot_data_counter > this._plot_scale_view_x_count)
            {
                view_max = this._plot_data_counter;
                view_min = view_max - this._plot_scale_view_x_count + 2;
                this.plot_chart.ChartAreas[0].AxisX.Maximum = (double)view_max;
            }
            else
            {
                view_max = this._plot_scale_view_x_count;
                view_min = 1;
            }
            this.plot_chart.ChartAreas[0].AxisX.Maximum = (double)view_max;
            // A locked X axis is not re-zoomed unless plot_lock_axis_x_mask is set; its maximum
            // still moves.
            if (!this.plot_lock_axis_x || this.plot_lock_axis_x_mask)
            {
                this.plot_chart.ChartAreas[0].AxisX.ScaleView.Zoom((double)view_min, (double)view_max);
            }
            this.plot_scale_view_y();
        }

        /// <summary>
        /// The id is stored directly as the Y mode, so ids must match PLOT_ZOOM_AXISY_AUTO_SCALE,
        /// PLOT_ZOOM_AXISY_MANUAL or another value, which selects the visible-data mode.
        /// </summary>
        private void plot_scale_view_y_id(int scale_view_id)
        {
            this._plot_scale_view_y_type = scale_view_id;
            this.plot_scale_view_y();
        }

        /// <summary>
        /// Chooses the Y range, then sets the label formats, zooms the primary axis and, outside
        /// manual mode, copies the range into the two numeric boxes. Auto scale lets the chart
        /// compute both axes. Manual uses the stored limits. Any other mode fits the primary axis
        /// to series 0 over the visible points.
        /// </summary>
        private void plot_scale_view_y()
        {
            double max = 0.0;
            double min = 0.0;
            if (!this._plot_init)
            {
                return;
            }
            // NaN limits hand the range back to the chart, and RecalculateAxesScale computes it so
            // the result can be read back. If that throws, both axes fall back to the last stored
            // limits.
            if (this._plot_scale_view_y_type == PLOT_ZOOM_AXISY_AUTO_SCALE)
            {
                this.plot_chart.ChartAreas[0].AxisY.Maximum = double.NaN;
                this.plot_chart.ChartAreas[0].AxisY.Minimum = double.NaN;
                this.plot_chart.ChartAreas[0].AxisY2.Maximum = double.NaN;
                this.plot_chart.ChartAreas[0].AxisY2.Minimum = double.NaN;
                try
                {
                    this.plot_chart.ChartAreas[0].RecalculateAxesScale();
                    max = this.plot_chart.ChartAreas[0].AxisY.Maximum;
                    min = this.plot_chart.ChartAreas[0].AxisY.Minimum;
                }
                catch (Exception)
                {
                    this.plot_chart.ChartAreas[0].AxisY.Maximum = this._plot_scale_view_y_max;
                    this.plot_chart.ChartAreas[0].AxisY.Minimum = this._plot_scale_view_y_min;
                    this.plot_chart.ChartAreas[0].AxisY2.Maximum = this._plot_scale_view_y_max;
                    this.plot_chart.ChartAreas[0].AxisY2.Minimum = this._plot_scale_view_y_min;
                    max = this._plot_scale_view_y_max;
                    min = this._plot_scale_view_y_min;
                }
            }
            else if (this._plot_scale_view_y_type == PLOT_ZOOM_AXISY_MANUAL)
            {
                // An inverted or zero-width manual range is replaced by the last range whose max
                // was above its min, which the end of this method records.
                if (this._plot_scale_view_y_max <= this._plot_scale_view_y_min)
                {
                    this._plot_scale_view_y_max = this._plot_scale_view_y_max_last;
                    this._plot_scale_view_y_min = this._plot_scale_view_y_min_last;
                }
                try
                {
                    this.plot_chart.ChartAreas[0].AxisY.Maximum = this._plot_scale_view_y_max;
                    this.plot_chart.ChartAreas[0].AxisY.Minimum = this._plot_scale_view_y_min;
                    this.plot_chart.ChartAreas[0].RecalculateAxesScale();
                }
                catch (Exception)
                {
                    // If the chart rejects the stored limits, the axis shows the defaults, but max
                    // and min below still report the stored fields.
                    this.plot_chart.ChartAreas[0].AxisY.Maximum = this._plot_scale_view_y_max_default;
                    this.plot_chart.ChartAreas[0].AxisY.Minimum = this._plot_scale_view_y_min_default;
                }
                max = this._plot_scale_view_y_max;
                min = this._plot_scale_view_y_min;
            }
            else
            {
                try
                {
                    // ViewMinimum is a 1-based point position, so subtracting one gives the index
                    // of the first visible point. FindMaxByValue and FindMinByValue then search
                    // series 0 from there to the end, and other series do not affect this range.
                    // Any exception from the search falls back to the stored limits.
                    int index = (int)this.plot_chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum - 1;
                    max = this.plot_chart.Series[0].Points.FindMaxByValue("Y", index).YValues[0];
                    min = this.plot_chart.Series[0].Points.FindMinByValue("Y", index).YValues[0];
                }
                catch (Exception)
                {
                    this.plot_chart.ChartAreas[0].AxisY.Maximum = this._plot_scale_view_y_max;
                    this.plot_chart.ChartAreas[0].AxisY.Minimum = this._plot_scale_view_y_min;
                    this.plot_chart.ChartAreas[0].AxisY2.Maximum = this._plot_scale_view_y_max;
                    this.plot_chart.ChartAreas[0].AxisY2.Minimum = this._plot_scale_view_y_min;
                    max = this._plot_scale_view_y_max;
                    min = this._plot_scale_view_y_min;
                }
                // A flat stretch gets a small span: if every visible value is 5, the range becomes
                // 5 to 5.1.
                if (max <= min)
                {
                    max = min + 0.1;
                }
                this.plot_chart.ChartAreas[0].AxisY.Maximum = max;
                this.plot_chart.ChartAreas[0].AxisY.Minimum = min;
                this.plot_chart.ChartAreas[0].RecalculateAxesScale();
            }
            int gridIdx = 0;
            int gridIdx2 = 0;
            // The label format and grid index come from the primary range. With the secondary axis
            // on, the primary labels get channel 0's unit appended, and the secondary axis gets
            // its own format from its current limits, with channel 1's unit only when there are
            // exactly two channels. For example, a range of 50 and unit V give "{0:0}V".
            string format = this.plot_get_formatter(max - min, ref gridIdx);
            if (this._plot_axis_y2)
            {
                this.plot_chart.ChartAreas[0].AxisY.LabelStyle.Format = format + this._plot_ch_unit[0];
                format = this.plot_get_formatter(this.plot_chart.ChartAreas[0].AxisY2.Maximum - this.plot_chart.ChartAreas[0].AxisY2.Minimum, ref gridIdx2);
                if (this._plot_channel_num == 2)
                {
                    this.plot_chart.ChartAreas[0].AxisY2.LabelStyle.Format = format + this._plot_ch_unit[1];
                }
                else
                {
                    if (this._plot_channel_num > 2)
                    {
                        this.plot_chart.ChartAreas[0].AxisY2.LabelStyle.Format = format;
                    }
                }
            }
            else
            {
                this.plot_chart.ChartAreas[0].AxisY.LabelStyle.Format = format;
            }
            // Only the primary axis is zoomed here.
            this.plot_chart.ChartAreas[0].AxisY.ScaleView.Zoom(min, max);
            // The pair is remembered as the last valid range only when max is above min; the
            // manual branch falls back to it.
            if (max > min)
            {
                this._plot_scale_view_y_min_last = min;
                this._plot_scale_view_y_max_last = max;
            }
            // Outside manual mode the numeric boxes mirror the range. Each box is rewritten only
            // when its limit or the grid index has changed, and never with NaN. Increment and
            // decimals come from the tables at gridIdx, so both tables need entries 0 to 9. The
            // value is clamped to the box's Minimum and Maximum because NumericUpDown.Value
            // rejects values outside them; the field keeps the unclamped limit.
            if (this._plot_scale_view_y_type != PLOT_ZOOM_AXISY_MANUAL)
            {
                if (this._plot_scale_view_y_max != max || this._plot_scale_grid_idx != gridIdx)
                {
                    if (!double.IsNaN(max))
                    {
                        this._plot_scale_view_y_max = max;
                        this._plot_direct_set_text = true;
                        this.plot_numericUpDownYUpper.Increment = this._plot_grid_format_increment[gridIdx];
                        this.plot_numericUpDownYUpper.DecimalPlaces = this._plot_grid_format_decimals[gridIdx];
                        if (!double.IsNaN(max))
                        {
                            if (max > Convert.ToDouble(this.plot_numericUpDownYUpper.Maximum))
                            {
                                max = Convert.ToDouble(this.plot_numericUpDownYUpper.Maximum);
                            }
                            else
                            {
                                if (max < Convert.ToDouble(this.plot_numericUpDownYUpper.Minimum))
                                {
                                    max = Convert.ToDouble(this.plot_numericUpDownYUpper.Minimum);
                                }
                            }
                            this.plot_numericUpDownYUpper.Value = (decimal)max;
                        }
                        this._plot_direct_set_text = false;
                    }
                }
                if (this._plot_scale_view_y_min != min || this._plot_scale_grid_idx != gridIdx)
                {
                    if (!double.IsNaN(min))
                    {
                        this._plot_scale_view_y_min = min;
                        this._plot_direct_set_text = true;
                        this.plot_numericUpDownYLower.Increment = this._plot_grid_format_increment[gridIdx];
                        this.plot_numericUpDownYLower.DecimalPlaces = this._plot_grid_format_decimals[gridIdx];
                        if (min > Convert.ToDouble(this.plot_numericUpDownYLower.Maximum))
                        {
                            min = Convert.ToDouble(this.plot_numericUpDownYLower.Maximum);
                        }
                        else
                        {
                            if (min < Convert.ToDouble(this.plot_numericUpDownYLower.Minimum))
                            {
                                min = Convert.ToDouble(this.plot_numericUpDownYLower.Minimum);
                            }
                        }
                        this.plot_numericUpDownYLower.Value = (decimal)min;
                        this._plot_direct_set_text = false;
                    }
                }
                // Stored so the next call can tell when only the format tier has changed.
                this._plot_scale_grid_idx = gridIdx;
            }
        }

        /// <summary>
        /// Maps a span of axis values to a label format and an index into the grid increment and
        /// decimal tables, with narrower spans getting more decimals. Thresholds are exclusive: a
        /// span of exactly 100 gives "{0:0}" with index 2, and exactly 1 gives "{0:0.00}" with
        /// index 4. A NaN span is treated like a span between 10 and 100.
        /// </summary>
        private string plot_get_formatter(double ViewZoom, ref int nGridIdx)
        {
            string result;
            if (double.IsNaN(ViewZoom))
            {
                result = "{0:0}";
                nGridIdx = 2;
            }
            else
            {
                // The comma before the closing brace scales values by 1000, so over a span above
                // 10000 a value of 25000 is labelled "25K ".
                if (ViewZoom > 10000.0)
                {
                    result = "{0:0,}K ";
                    nGridIdx = 0;
                }
                else
                {
                    if (ViewZoom > 100.0)
                    {
                        result = "{0:0}";
                        nGridIdx = 1;
                    }
                    else
                    {
                        if (ViewZoom > 10.0)
                        {
                            result = "{0:0}";
                            nGridIdx = 2;
                        }
                        else
                        {
                            if (ViewZoom > 1.0)
                            {
                                result = "{0:0.0}";
                                nGridIdx = 3;
                            }
                            else
                            {
                                if (ViewZoom > 0.1)
                                {
                                    result = "{0:0.00}";
                                    nGridIdx = 4;
                                }
                                else
                                {
                                    if (ViewZoom > 0.01)
                                    {
                                        result = "{0:0.000}";
                                        nGridIdx = 5;
                                    }
                                    else
                                    {
                                        if (ViewZoom > 0.001)
                                        {
                                            result = "{0:0.0000}";
                                            nGridIdx = 6;
                                        }
                                        else
                                        {
                                            if (ViewZoom > 0.0001)
                                            {
                                                result = "{0:0.00000}";
                                                nGridIdx = 7;
                                            }
                                            else
                                            {
                                                if (ViewZoom > 1E-05)
                                                {
                                                    result = "{0:0.000000}";
                                                    nGridIdx = 8;
                                                }
                                                else
                                                {
                                                    result = "{0:0.00000000}";
                                                    nGridIdx = 9;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the chart as a bitmap. The chart and legend are switched to white for the image
        /// and afterwards set to the tab page's back colour, not to whatever colour they had
        /// before.
        /// </summary>
        private void plot_export_to_clipboard()
        {
            if (!this._plot_init)
            {
                return;
            }
            this.plot_chart.BackColor = Color.White;
            this.plot_chart.Legends[0].BackColor = Color.White;
            this.plot_chart.Invalidate();
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // SaveImage renders the chart into the memory stream as BMP, and the clipboard
                // receives a Bitmap decoded from that stream.
                this.plot_chart.SaveImage(memoryStream, ChartImageFormat.Bmp);
                Clipboard.SetImage(new Bitmap(memoryStream));
            }
            this.plot_chart.BackColor = this.tabPageDisplay.BackColor;
            this.plot_chart.Legends[0].BackColor = this.tabPageDisplay.BackColor;
        }

        /// <summary>
        /// Writes a header of the localised time caption and each series name, then one row per
        /// held point with its timestamp and each channel's Y value, writing empty points as NaN.
        /// An existing file at the path is overwritten. Returns false when the chart is not
        /// initialised, or when any step throws, in which case the error and exception text are
        /// shown through AckAction first.
        /// </summary>
        private bool plot_export_to_file(string filename)
        {
            if (!this._plot_init)
            {
                return false;
            }
            try
            {
                // The using block closes the file on a failure too.
                using (StreamWriter streamWriter = new StreamWriter(filename))
                {
                    streamWriter.Write(this.get_local_string("Plot_Time"));
                    for (int i = 0; i < this._plot_channel_num; i++)
                    {
                        streamWriter.Write("," + this.plot_chart.Series[i].Name);
                    }
                    // The loop runs _plot_data_counter times, with j serving as both the timestamp
                    // index and the point index. After plot_clear the counter is 0, so the
                    // placeholder point is never written.
                    int line = 2;

                    int j = 0;
                    while (line < this._plot_data_counter + 2)
                    {
                        streamWriter.WriteLine();
                        streamWriter.Write(string.Format("{0:yyyy/MM/dd HH:mm:ss}", this._plot_data_time[j]));
                        for (int k = 0; k < this._plot_channel_num; k++)
                        {
                            streamWriter.Write(',');
                            if (this.plot_chart.Series[k].Points[j].IsEmpty)
                            {
                                streamWriter.Write("NaN");
                            }
                            else
                            {
                                streamWriter.Write(this.plot_chart.Series[k].Points[j].YValues[0]);
                            }
                        }
                        line++;
                        j++;
                    }
                    streamWriter.Close();
                }
            }
            catch (Exception ex)
            {
                this.AckAction(this.get_local_string("Plot_Error_Log"), string.Concat(new string[]
                {
                    this.get_local_string("Plot_Error_Create_File"),
                    "\r\n",
                    this.get_local_string("Plot_Description"),
                    ":",
                    ex.ToString()
                }));
                return false;
            }
            return true;
        }
    }
}
