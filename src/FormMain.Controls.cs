/*
 * Defines a little-endian byte buffer and WinForms control helpers that tie on-screen widgets to
 * configuration fields. ExComboBox, ExTextBox and ExTextBoxFloat each add a label and an input box
 * to a control collection and fill the box through CfgDataRead at a fixed offset. Edits flow back
 * either through a callback when the value changes or through CfgDataWrite when ValueWrite is
 * called. SwitchButton paints an on/off bar under its text. PressButton and PressButtonEx suppress
 * the normal click, time how long the button is held, and then raise Click on mouse-up.
 * InitValueRead on the text boxes raises the shared static CfgDataInValid flag when a loaded value
 * is outside its limits.
 */
using System;
using System.Media;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.Timers;
using System.Diagnostics;
using System.Management;


namespace SELDALIX
{
    public partial class FormMain : Form
    {
        //*******************************************************
        //    
        //    Config Data Define
        //    
        //*******************************************************

        class BufferBlock
        {
            /// <summary>
            /// Backing array for every Get and Set. Offsets are not checked, so an offset that runs
            /// past the end throws IndexOutOfRangeException from the array access.
            /// </summary>
            private byte[] m_buffer;

            /// <summary>
            /// Casts the argument to byte[] and keeps that same array, so writes made through Set
            /// are seen by any other holder of it. An argument that is not a byte[] throws
            /// InvalidCastException.
            /// </summary>
            public BufferBlock(object pointer)
            {
                m_buffer = (byte[])pointer;
            }

            public BufferBlock(int BufferByteSize)
            {
                m_buffer = new byte[BufferByteSize];
            }

            public BufferBlock(int BufferByteSize, byte Default)
            {
                m_buffer = new byte[BufferByteSize];
                // Fills every byte with Default. For example, size 4 with 0xFF gives FF FF FF FF.
                for (int i = 0; i < BufferByteSize; i++)
                {
                    m_buffer[i] = Default;
                }
            }

            public void Get(int Offset, out byte Value)
            {
                Value = m_buffer[Offset];
            }

            public void Get(int Offset, out SByte Value)
            {
                Value = (sbyte)m_buffer[Offset];
            }

            public void Get(int Offset, out ushort Value)
            {
                // Reads two bytes with the lower address as the low byte: bytes 34 12 at Offset
                // give 0x1234.
                Value = (ushort)((m_buffer[Offset + 1] << 8) | (m_buffer[Offset]));
            }

            public void Get(int Offset, out short Value)
            {
                // Uses the same layout as ushort. The cast to short turns bit 15 into the sign, so
                // bytes FF FF give -1.
                Value = (short)((m_buffer[Offset + 1] << 8) | (m_buffer[Offset]));
            }

            public void Get(int Offset, out uint Value)
            {
                // Assembles four bytes least significant first: 78 56 34 12 give 0x12345678.
                Value = (uint)(m_buffer[Offset + 3] << 24) |
                        (uint)(m_buffer[Offset + 2] << 16) |
                        (uint)(m_buffer[Offset + 1] << 8) |
                        (m_buffer[Offset]);
            }

            public void Get(int Offset, out int Value)
            {
                // For int, a top byte of 0x80 or more shifted left 24 sets the sign bit, so the
                // result comes out negative without a cast.
                Value = (m_buffer[Offset + 3] << 24) |
                        (m_buffer[Offset + 2] << 16) |
                        (m_buffer[Offset + 1] << 8) |
                        (m_buffer[Offset]);
            }

            public void Get(int Offset, out float Value)
            {
                // BitConverter uses the machine's byte order, unlike the explicit little-endian
                // integer accessors. On little-endian hosts the two agree.
                Value = BitConverter.ToSingle(m_buffer, Offset);
            }

            public void Get(int Offset, ref byte[] Buffer, int Length)
            {
                // Copies Length bytes from Offset into the start of Buffer, which must hold at
                // least Length bytes. The caller's array is only written into, never replaced.
                for (int i = 0; i < Length; i++)
                {
                    Buffer[i] = m_buffer[Offset + i];
                }
            }

            public void Set(int Offset, byte Value)
            {
                m_buffer[Offset] = Value;
            }

            public void Set(int Offset, SByte Value)
            {
                m_buffer[Offset] = (byte)Value;
            }

            public void Set(int Offset, ushort Value)
            {
                // Stores the low byte first, matching Get, so a Set followed by a Get at the same
                // offset returns the same value.
                m_buffer[Offset] = (byte)Value;
                m_buffer[Offset + 1] = (byte)(Value >> 8);
            }

            public void Set(int Offset, short Value)
            {
                m_buffer[Offset] = (byte)Value;
                m_buffer[Offset + 1] = (byte)(Value >> 8);
            }

            public void Set(int Offset, uint Value)
            {
                // Each right shift brings the next byte down, and the byte cast keeps only its low
                // eight bits.
                m_buffer[Offset] = (byte)Value;
                m_buffer[Offset + 1] = (byte)(Value >> 8);
                m_buffer[Offset + 2] = (byte)(Value >> 16);
                m_buffer[Offset + 3] = (byte)(Value >> 24);
            }

            public void Set(int Offset, int Value)
            {
                // For int, >> sign-extends, but each byte cast drops the extended bits, so -1 is
                // stored as FF FF FF FF.
                m_buffer[Offset] = (byte)Value;
                m_buffer[Offset + 1] = (byte)(Value >> 8);
                m_buffer[Offset + 2] = (byte)(Value >> 16);
                m_buffer[Offset + 3] = (byte)(Value >> 24);
            }

            public void Set(int Offset, float Value)
            {
                // GetBytes gives four bytes in machine order, which are copied to Offset through
                // Offset+3.
                byte[] FloatBuffer = BitConverter.GetBytes(Value);
                for (int i = 0; i < FloatBuffer.Length; i++)
                {
                    m_buffer[Offset + i] = FloatBuffer[i];
                }
            }

            public void Set(int Offset, byte[] Buffer, int Length)
            {
                // Copies the first Length bytes of Buffer to Offset onward. Buffer must hold at
                // least Length bytes.
                for (int i = 0; i < Length; i++)
                {
                    m_buffer[Offset + i] = Buffer[i];
                }
            }
        }

        /// <summary>
        /// One static buffer shared by the whole form class, sized by menu_config_block_byte_size
        /// and zero-filled when the type is initialized.
        /// </summary>
        static BufferBlock menu_config_block = new BufferBlock(menu_config_block_byte_size);
        /// <summary>
        /// Set to true by both InitValueRead methods when a loaded value is outside its limits.
        /// Nothing in these classes sets it back to false, so it stays true until other code clears
        /// it.
        /// </summary>
        public static bool CfgDataInValid = false;


        //*******************************************************
        //    
        //    Control Define
        //    
        //*******************************************************

        struct  CalibMode
        {
            /// <summary>
            /// One calibration entry: display label and icon, the id, cmd and mode codes, and the
            /// title, item names, units, quantity flag and decimal position used to present its
            /// targets.
            /// </summary>
            public string label;
            public string icon;
            public ushort id;
            public ushort cmd;
            public ushort mode;
            public string CalibTitle;
            public string CalibItem1;       // target item1, EX : NP CB Voltage
            public string CalibItem2;       // target item2, EX : Bias II Vef 2.5V
            public string CalibUnit1;       // target unit1, EX : V
            public string CalibUnit2;       // target unit2, EX : mA
            public bool CalibQuantityX2;    // target Quantity, 1 or 2
            public int DecimalPosition;     // target DP, 0 or 2 or 9

            /// <summary>
            /// Argument order differs from field order: Unit1 follows Item1, and Quantity2 comes
            /// before Item2 and Unit2. Keep this in mind when adding entries.
            /// </summary>
            public CalibMode(string label, string icon, ushort id, 
                                 ushort cmd, ushort mode, 
                                 string Title, 
                                 string Item1, string Unit1, 
                                 bool Quantity2, 
                                 string Item2, string Unit2, 
                                 int DP)
            {
                this.label = label;
                this.icon = icon;
                this.id = id;
                this.cmd = cmd;
                this.mode = mode;

                this.CalibTitle = Title;
                this.CalibItem1 = Item1;
                this.CalibUnit1 = Unit1;
                this.CalibQuantityX2 = Quantity2;
                this.CalibItem2 = Item2;
                this.CalibUnit2 = Unit2;
                this.DecimalPosition = DP;
            }
        }

        /// <summary>
        /// A SwitchButton with four plain stored properties added. None of them affects painting or
        /// click handling.
        /// </summary>
        public class MyButton : SwitchButton
        {
            /// <summary>
            /// Starts as an empty string, so IconName is not null unless it is set to null.
            /// </summary>
            private string m_IconName = "";
            private UInt16 m_ChannelID;
            private UInt16 m_CalibMode;
            private UInt16 m_CalibCmd;

            public MyButton() : base()
            {
            }

            public string IconName
            {
                get { return m_IconName; }
                set { m_IconName = value; }
            }

            public UInt16 ChannelID
            {
                get { return m_ChannelID; }
                set { m_ChannelID = value; }
            }

            public UInt16 CalibMode
            {
                get { return m_CalibMode; }
                set { m_CalibMode = value; }
            }

            public UInt16 CalibCmd
            {
                get { return m_CalibCmd; }
                set { m_CalibCmd = value; }
            }
        }

        //*******************************************************
        //    
        //    Switch Button
        //    
        //*******************************************************

        public class SwitchButton : Button
        {
            /// <summary>
            /// Inset of the bar from the left and right edges, in pixels.
            /// </summary>
            private const int _barMarginX = 8;
            /// <summary>
            /// Chooses the ON or OFF bar colour. It changes through clicks (when _toggle is true),
            /// SetStateActive, SetStateIdle and ActiveState.
            /// </summary>
            private bool _active;
            private int _barMarginY = 3, _barHeight = 5;

            /// <summary>
            /// When false, clicks leave _active unchanged and the state changes only from code.
            /// </summary>
            public bool _toggle = true;
            private Color _colorON = Color.Green;
            private Color _colorOFF = Color.Gray;

            public SwitchButton() : base()
            {
            }

            public SwitchButton(bool AutoToggle)
            {
                _toggle = AutoToggle;
            }

            protected override void OnClick(EventArgs e)
            {
                // XOR with _toggle flips _active only when _toggle is true; with false it does
                // nothing. Invalidate runs after the Click handlers, so the bar also shows any
                // state a handler set.
                _active ^= _toggle;
                base.OnClick(e);
                this.Invalidate();
            }

            protected override void OnPaint(PaintEventArgs pevent)
            {
                // Draws the normal button first so the bar is painted on top.
                base.OnPaint(pevent);

                // Example: a 100x40 button with default margins draws from (8,32) to (92,32). The
                // 5-pixel pen is centred on that line, so the bar covers roughly y 29.5 to 34.5.
                int x1 = _barMarginX;                               // start-pos-x
                int y1 = this.Size.Height - _barHeight - _barMarginY;    // start-pos-y
                int x2 = this.Size.Width - _barMarginX;             // end-pos-x
                int y2 = this.Size.Height - _barHeight - _barMarginY;    // end-pos-y

                // The using block disposes the GDI+ pen after each paint.
                using (Pen p = new Pen(_active ? _colorON : _colorOFF))
                {
                    p.Width = _barHeight;
                    pevent.Graphics.DrawLine(p, x1, y1, x2, y2);
                }
            }

            public void SetStateActive()
            {
                _active = true;
                this.Invalidate();
            }

            public void SetStateIdle()
            {
                _active = false;
                this.Invalidate();
            }

            public int BarMarginY
            {
                get { return _barMarginY; }
                set
                {
                    // Invalidate makes the new margin show at once. BarHeight and ActiveState
                    // below do not repaint.
                    _barMarginY = value;
                    this.Invalidate();
                }
            }

            public int BarHeight
            {
                get { return _barHeight; }
                // Takes effect on the next repaint; call ReDraw to force one.
                set { _barHeight = value; }
            }

            public bool ActiveState
            {
                get { return _active; }
                // Unlike SetStateActive and SetStateIdle, this does not repaint.
                set { _active = value; }
            }

            public void ReDraw()
            {
                this.Invalidate();
            }
        }

        //*******************************************************
        //    
        //    Key Press for Hold Time check
        //    
        //*******************************************************

        public class PressButton : Button
        {
            /// <summary>
            /// Delay before the timer adds the hold prefix. It is also the basis of the HoldClick
            /// threshold in OnMouseUp.
            /// </summary>
            private const int HoldClickTimeMs   = 2000;
            private const int TaskDelayTimeMs = 100;
            private const string TextHoldPrefix = "Reset ";
            private bool _bHoldClick = false;
            private string _text = "";
            private string _textHold = "";
            private DateTime _time0;
            private DateTime _time1;
            System.Timers.Timer _TimersTimer;

            public delegate bool MyClickCallback(bool bHoldClick);

            public PressButton() : base()
            {
                _TimersTimer = new System.Timers.Timer();
                // SynchronizingObject makes Elapsed run on the button's UI thread, so the handler
                // can set Text directly.
                _TimersTimer.SynchronizingObject = this;
                _TimersTimer.Interval = HoldClickTimeMs;
                // Fires once per press, so the prefix is added only once however long the button
                // is held.
                _TimersTimer.AutoReset = false;
                _TimersTimer.Elapsed += new System.Timers.ElapsedEventHandler(_TimersTimer_Elapsed);
            }

            public MyClickCallback OnMyClick { get; set; }

            protected override void OnClick(EventArgs e)
            {
                // The normal click is swallowed. Click is raised only from OnMouseUp, after
                // HoldClick has been set for that press.
                return;
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                // Starts timing on each press and saves the text so mouse-up can restore it after
                // the prefix.
                _TimersTimer.Start();
                _text = this.Text;
                _time0 = DateTime.Now;
                base.OnMouseDown(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                // Stopping first keeps the timer from adding the prefix after release.
                _TimersTimer.Stop();
       
                _time1 = DateTime.Now;
                TimeSpan ts = _time1.Subtract(_time0);
                double Ms = ts.TotalMilliseconds;

                // The threshold is 1900 ms, 100 ms under the timer. A 1950 ms press counts as a
                // hold even if the timer has not yet shown the prefix; an 1800 ms press counts as
                // a normal click.
                _bHoldClick = (Ms > (HoldClickTimeMs - 100));

                base.OnMouseUp(e);
                // Click is raised on every mouse-up, whichever mouse button. Handlers read
                // HoldClick to tell a hold from a tap. The text is restored afterwards, so any
                // text a handler sets is replaced by the text saved at mouse-down.
                base.OnClick(e);
                this.Text = _text;
            }

            public string TextHold
            {
                get { return _textHold; }
                set { _textHold = value; }
            }

            /// <summary>
            /// Read-only. It reflects the most recent press and is updated just before Click is
            /// raised.
            /// </summary>
            public bool HoldClick
            {
                get { return _bHoldClick; }
            }

            private void _TimersTimer_Elapsed(object sender, ElapsedEventArgs e)
            {
                // Prefixes whatever the text is now. OnMouseUp later restores the copy taken at
                // mouse-down.
                this.Text = TextHoldPrefix + this.Text;
                this.Invalidate();
            }
        }

        public class PressButtonEx : Button
        {
            /// <summary>
            /// Number of states in the cycle. StateNow wraps to 0 when it reaches this count.
            /// </summary>
            private int StateMax = 1;
            private int StateNow;
            private int StateIntervalMs = 2000;
            /// <summary>
            /// A single default label keeps OnMouseUp's StateLabel[0] valid before SetStates is
            /// called.
            /// </summary>
            private string[] StateLabel = { "BUTTON" }; 
            System.Timers.Timer StateTimer;

            public PressButtonEx() : base()
            {
                StateTimer = new System.Timers.Timer();
                StateTimer.SynchronizingObject = this;
                StateTimer.Interval = StateIntervalMs;
                // Repeats while the button is held, advancing one state per interval.
                StateTimer.AutoReset = true;
                StateTimer.Elapsed += new System.Timers.ElapsedEventHandler(StateTimerTickCallBack);
            }

            protected override void OnClick(EventArgs e)
            {
                return;
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                StateTimer.Start();      
                base.OnMouseDown(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                StateTimer.Stop();

                base.OnMouseUp(e);
                // Click is raised before StateNow resets, so handlers read StateIndex as the state
                // reached during the hold. Example: a 2000 ms interval, StateMax 3 and a 5 s hold
                // give ticks at 2 s and 4 s, so StateIndex is 2. The text then returns to the
                // first label.
                base.OnClick(e);
                StateNow = 0;
                this.Text = StateLabel[0];
            }

            public void SetStates(int StateCountMax, string[] StateLabelArray)
            {
                // StateLabelArray must have no more entries than StateCountMax, or the copy throws
                // IndexOutOfRangeException. Fewer entries leave the later labels null.
                StateMax = StateCountMax;
                StateLabel = new string[StateMax];
                for (int i = 0; i < StateLabelArray.Length; i++)
                {
                    StateLabel[i] = StateLabelArray[i];
                }
            }

            public int StateIndex
            {
                get { return StateNow; }
            }

            public int StateTimeIntervalMs
            {
                get { return Convert.ToInt32(StateTimer.Interval); }
                // This is the same timer Interval that drives state stepping, so it takes effect
                // from the next Start.
                set { StateTimer.Interval = Convert.ToDouble(value); }
            }

            private void StateTimerTickCallBack(object sender, System.Timers.ElapsedEventArgs e)
            {
                StateNow++;
                // Example with StateMax 3: the states run 0, 1, 2, 0, and so on while held.
                if (StateNow >= StateMax)
                {
                    StateNow = 0;
                }
                this.Text = StateLabel[StateNow];
                this.Invalidate();
            }
        }

        //*******************************************************
        //    
        //    Ex ComboBox
        //    
        //*******************************************************

        public class ExComboBox
        {
            private const int LABEL_Y_OFFSET = 3;
            private const int LABEL_WIDTH = 100;
            private const int COMBOBOX_HEIGHT = 100;

            private Label label;
            private ComboBox box;
            /// <summary>
            /// Every text from Items in order. An entry's position in this array is the value that
            /// index2value returns and value2index accepts.
            /// </summary>
            private string[] selection_array;
            /// <summary>
            /// Bit i set means selection_array[i] is listed. The box lists the enabled texts in
            /// ascending i, so the box index and the array position differ whenever an earlier bit
            /// is clear.
            /// </summary>
            private int selection_mask;
            private int cfg_offset;
            private CfgDataType cfg_type;
            /// <summary>
            /// Count of all texts, enabled or not.
            /// </summary>
            private int box_size;
            private CfgCallback box_func;
            /// <summary>
            /// Optional converters between the stored config value and the array position. When
            /// they are null, the stored value is the position itself.
            /// </summary>
            private ConvertCallback value2index_func;
            private ConvertCallback index2value_func;


            public ExComboBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, string Items, int Mask, CfgCallback handler, char[] separators)
            {
                // Uses the caller's separators with the default label width.
                ExComboBoxInit(Ctrl, X, Y, W, Offset, Type, Label, Items, Mask, handler, LABEL_WIDTH, separators);
            }

            public ExComboBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, string Items, int Mask, CfgCallback handler)
            {
                char[] separators = { ',', ';' };
                ExComboBoxInit(Ctrl, X, Y, W, Offset, Type, Label, Items, Mask, handler, LABEL_WIDTH, separators);
            }

            public ExComboBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, string Items, int Mask, CfgCallback handler, int LabelWidth)
            {
                char[] separators = { ',', ';' };
                ExComboBoxInit(Ctrl, X, Y, W, Offset, Type, Label, Items, Mask, handler, LabelWidth, separators);
            }

            public ExComboBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, string Items, int Mask, CfgCallback handler, int LabelWidth, ConvertCallback ui2fw, ConvertCallback fw2ui)
            {
                char[] separators = { ',', ';' };
                // Both converters must be set before ExComboBoxInit, because it applies
                // value2index_func to the value it reads. fw2ui becomes value2index_func and ui2fw
                // becomes index2value_func.
                value2index_func = fw2ui;
                index2value_func = ui2fw;
                ExComboBoxInit(Ctrl, X, Y, W, Offset, Type, Label, Items, Mask, handler, LabelWidth, separators);
            }

            private void ExComboBoxInit(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, string Items, int Mask, CfgCallback handler, int LabelWidth, char[] separators)
            {
                // Split always returns at least one element, so box_size is at least 1. Empty
                // texts between adjacent separators still take a position.
                selection_array = Items.Split(separators);
                box_size = selection_array.Length;
                if (Mask == -1)
                {
                    // -1 enables every text. For example, 4 texts give 0b1111.
                    selection_mask = (1 << box_size) - 1;
                }
                else
                {
                    selection_mask = Mask;
                }
                cfg_offset = Offset;
                cfg_type = Type;

                // Reads the stored value for this control's offset and type; it is converted to a
                // box index below.
                int CfgValue = CfgDataRead(Offset, Type);

                // pre-process value
                if (value2index_func != null)
                {
                    CfgValue = value2index_func(CfgValue);
                }
                
                label = new Label();
                label.Location = new Point(X, Y + LABEL_Y_OFFSET);
                label.AutoSize = true;
                label.Text = Label;

                box = new ComboBox();
                box.Size = new Size(W, COMBOBOX_HEIGHT);
                box.Location = new Point(X + LabelWidth, Y);
                for (int i = 0, mask = 1; i < box_size; i++, mask <<= 1)
                {
                    if ((mask & selection_mask) != 0)
                    {
                        box.Items.Add(selection_array[i]);
                    }
                }

                // Selecting before the SelectedIndexChanged subscription keeps construction from
                // calling the handler. A stored value whose text is hidden maps to index 0, the
                // first visible text.
                box.SelectedIndex = value2index(CfgValue);
                if (handler != null)
                {
                    box_func = handler;
                    // With no handler, selection changes are seen only through ValueGet and
                    // ValueWrite.
                    box.SelectedIndexChanged += new EventHandler(box_SelectedIndexChanged);
                }

                Ctrl.Add(label);
                Ctrl.Add(box);
            }

            public void SetItems(string Items, int Mask, int Default)
            {
                char[] separators = { ',', ';' };
                // Replaces all texts using the default separators. Mask and Default mean the same
                // as in SetMask.
                selection_array = Items.Split(separators);
                box_size = selection_array.Length;
                // The box is rebuilt from the new texts even when Mask equals the current mask.
                selection_mask = 0;
                SetMask(Mask, Default);
            }

            public void SetMask(int Mask, int Default)
            {
                // Records the selection as an array position under the old mask, so the same text
                // can be reselected after the rebuild.
                int box_selected = box.SelectedIndex;
                int value = index2value(box_selected);

                // 0 and -1 both mean all texts. An unchanged mask returns early, ignoring Default
                // and leaving the box as it was.
                if ((Mask == -1) || (Mask == 0))
                {
                    Mask = (1 << box_size) - 1;
                }
                else if (selection_mask == Mask)
                {
                    return;
                }

                selection_mask = Mask;

                box.Items.Clear();
                for (int i = 0, mask = 1; i < box_size; i++, mask <<= 1)
                {
                    if ((mask & selection_mask) != 0)
                    {
                        box.Items.Add(selection_array[i]);
                    }
                }

                // A Default of 0 or more is an array position that replaces the recorded one. A
                // negative Default keeps the recorded position.
                if (Default >= 0)
                {
                    value = Default;
                }

                // If the chosen position is hidden by the new mask, value2index gives 0. Example:
                // old mask 0b111 with position 2 selected, new mask 0b011 and Default -1 selects
                // index 0, the text at position 0.
                int new_box_idx = value2index(value);
                value = index2value(new_box_idx);

                if (Mask != 0)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged when the index changes, so
                    // a registered handler receives the new converted value.
                    box.SelectedIndex = new_box_idx;
                }
            }

            public void SetLabel(string text)
            {
                label.Text = text;
            }

            public void ValueRead()
            {
                // Reloads the stored value and maps it to a box index the same way as construction
                // does.
                int CfgData = CfgDataRead(cfg_offset, cfg_type);
                if(value2index_func != null)
                {
                    CfgData = value2index_func(CfgData);
                }
                int index = value2index(CfgData);
                // A computed index larger than the item count falls back to the first item.
                if(index > box.Items.Count)
                {
                    index = 0;
                    CfgData = index2value(index);
                    if(index2value_func != null)
                    {
                        CfgData = index2value_func(CfgData);
                    }
                }
                // This goes through SelectedIndexChanged, so a registered handler sees the
                // reloaded value.
                box.SelectedIndex = index;
            }

            public void InitValueRead()
            {
                ValueRead();
            }

            public int RawValueRead()
            {
                // Returns the value as stored, with no converter and no mask mapping.
                return CfgDataRead(cfg_offset, cfg_type);
            }

            public void ValueWrite()
            {
                int index = box.SelectedIndex;
                // With no selection (index -1), index2value returns position 0. The converted
                // value is then written to cfg_offset as cfg_type.
                int value = index2value(index);

                // post-process value
                if (index2value_func != null)
                {
                    value = index2value_func(value);
                }
                CfgDataWrite(cfg_offset, cfg_type, value);
            }

            public void ValueSet(int value)
            {
                // Takes an array position and applies no converter, unlike ValueGet, which returns
                // the converted value. A hidden position selects index 0.
                int index = value2index(value);
                box.SelectedIndex = index;
            }

            public int ValueGet()
            {
                int box_selected = box.SelectedIndex;
                int value = index2value(box_selected);

                // post-process value
                if (index2value_func != null)
                {
                    value = index2value_func(value);
                }

                return value;
            }

            public void Enable(bool enable)
            {
                label.Enabled = enable;
                box.Enabled = enable;
            }

            public void Visible(bool enable)
            {
                label.Visible = enable;
                box.Visible = enable;
            }

            public bool IsVisible()
            {
                return box.Visible;
            }

            public Size GetSize()
            {
                return box.Size;
            }

            public int value2index(int value)
            {
                // Hidden positions map to index 0, the same index as the first visible text.
                if ((1 << value & selection_mask) == 0)
                {
                    return 0;
                }

                int index = -1;
                int idx;

                // Counts enabled bits from 0 up to value inclusive; starting at -1 makes the count
                // a zero-based index. With mask 0b1011 and value 3, bits 0, 1 and 3 are counted,
                // giving index 2.
                for (idx = 0; idx <= value; idx++)
                {
                    if (((1 << idx) & selection_mask) != 0)
                    {
                        index++;
                    }
                }

                return index;
            }

            public int index2value(int index)
            {
                int idx;

                // Indexes at or beyond the total number of texts map to position 0.
                if (index >= box_size)
                {
                    return 0;
                }

                // Walks the enabled bits while counting index down. Index 2 under 0b1011 skips
                // positions 0 and 1 and returns 3. A negative index never reaches 0, so it falls
                // through to position 0.
                for (idx = 0; idx < box_size; idx++)
                {
                    if (((1 << idx) & selection_mask) != 0)
                    {
                        if (index == 0)
                        {
                            return idx;
                        }
                        index--;
                    }
                }

                return 0;
            }

            private void box_SelectedIndexChanged(object sender, EventArgs e)
            {
                int index = box.SelectedIndex;
                int value = index2value(index);

                // post-process value
                if(index2value_func != null)
                {
                    value = index2value_func(value);
                }
                
                // The handler receives the converted value, the same as ValueGet returns.
                box_func(value);
            }
        }

        //*******************************************************
        //    
        //    Ex TextBox
        //    
        //*******************************************************

        public class ExTextBox
        {
            private const int LABEL_Y_OFFSET = 3;
            private const int LABEL_WIDTH = 100;
            private const int TEXTBOX_HEIGHT = 100;

            private Label label;
            private TextBox box;

            /// <summary>
            /// Decimal places shown. The stored integer is the displayed number times 10^DP.
            /// </summary>
            private int cfg_dp_count;
            private int cfg_dp_weight;
            /// <summary>
            /// For example, DP 2 gives weight 100 and format "F2".
            /// </summary>
            private string cfg_dp_format;
            private int cfg_offset;
            private CfgDataType cfg_type;

            /// <summary>
            /// The last value reported to box_func, starting at the loaded value. It lets the
            /// handler run only when the value actually changes.
            /// </summary>
            private int value0;
            /// <summary>
            /// Raw stored integer. min and max are raw limits; the box_ fields hold the same
            /// numbers in display units.
            /// </summary>
            private int value;
            private int min;
            private int max;
            private double box_value;
            private double box_min;
            private double box_max;
            private CfgCallback box_func;
            private ErrorProvider errorProvider;

            private bool    Value_Offset_Enable;

            public ExTextBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, int DP, int Minimum, int Maximum, CfgCallback handler, ErrorProvider errProvider, bool Offset_Enable)
            {
                ExTextBoxInit(Ctrl, X, Y, W, Offset, Type, Label, DP, Minimum, Maximum, handler, errProvider, LABEL_WIDTH, Offset_Enable);
            }

            public ExTextBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, int DP, int Minimum, int Maximum, CfgCallback handler, ErrorProvider errProvider)
            {
                ExTextBoxInit(Ctrl, X, Y, W, Offset, Type, Label, DP, Minimum, Maximum, handler, errProvider, LABEL_WIDTH, false);
            }

            public ExTextBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, int DP, int Minimum, int Maximum, CfgCallback handler, ErrorProvider errProvider, int LabelWidth)
            {
                ExTextBoxInit(Ctrl, X, Y, W, Offset, Type, Label, DP, Minimum, Maximum, handler, errProvider, LabelWidth, false);
            }

            private void ExTextBoxInit(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, int DP, int Minimum, int Maximum, CfgCallback handler, ErrorProvider errProvider, int LabelWidth, bool Offset_Enable)
            {
                cfg_offset = Offset;
                cfg_type = Type;

                // All three start as the stored raw integer; box_value is scaled to display units
                // just below.
                box_value = value0 = value = CfgDataRead(Offset, Type);
                box_min = min = Minimum;
                box_max = max = Maximum;
                errorProvider = errProvider;

                Value_Offset_Enable = Offset_Enable;

                cfg_dp_count = DP;
                // DP 0 gives weight 1, so the display equals the raw value.
                cfg_dp_weight = Convert.ToInt32(Math.Pow(10, DP));
                cfg_dp_format = "F" + DP.ToString();

                // Example: DP 2, stored 1234 and limits 0..5000 make the box show "12.34" and
                // accept 0.00 to 50.00.
                box_value = box_value / cfg_dp_weight;
                box_min = box_min / cfg_dp_weight;
                box_max = box_max / cfg_dp_weight;

                label = new Label();
                label.Location = new Point(X, Y + LABEL_Y_OFFSET);
                label.AutoSize = true;
                label.Text = Label;

                box = new TextBox();
                box.Size = new Size(W, TEXTBOX_HEIGHT);
                box.Location = new Point(X + LabelWidth, Y);
                box.Text = box_value.ToString(cfg_dp_format);

                // May be null; every call site checks before calling it.
                box_func = handler;
                // Validating checks the text and can cancel leaving the box. Validated runs only
                // when not cancelled, and it commits the number.
                box.Validating += new System.ComponentModel.CancelEventHandler(box_Validating);
                box.Validated += new EventHandler(box_Validated);

                Ctrl.Add(label);
                Ctrl.Add(box);
            }

            public void SetMin(int min)
            {
                // A disabled box keeps its old limits.
                if (box.Enabled == false)
                {
                    return;
                }

                // Does not clamp. It only shows the error when the current value is below the new
                // minimum. The error clears on the next accepted entry or ValueSet.
                this.min = min;
                box_min = (double)min / cfg_dp_weight;

                if (value < min)
                {
                    errorProvider.SetError(box, "Please Input a Number ≥ " + box_min.ToString(cfg_dp_format));
                }
            }

            public void SetMax(int max)
            {
                if(box.Enabled == false)
                {
                    return;
                }

                this.max = max;
                box_max = (double)max / cfg_dp_weight;

                if (value > max)
                {
                    errorProvider.SetError(box, "Please Input a Number ≤ " + box_max.ToString(cfg_dp_format));
                }
            }

            public void SetMinMax(int min, int max)
            {
                if (box.Enabled == false)
                {
                    return;
                }

                // Clamps the current raw value into the new limits and passes it to ValueSet,
                // which refreshes the text, clears the error and notifies the handler if the value
                // changed. If min is greater than max, the value ends at max.
                this.min = min;
                box_min = (double)min / cfg_dp_weight;
                if (value < min)
                {
                    value = min;
                }

                this.max = max;
                box_max = (double)max / cfg_dp_weight;
                if (value > max)
                {
                    value = max;
                }

                ValueSet(value);
            }

            public void SetDP(int dp)
            {
                if (box.Enabled == false)
                {
                    return;
                }

                // Re-renders the same raw value with the new scale: raw 1234 shows "12.34" at DP 2
                // and "123.4" at DP 1. The raw value and raw limits are unchanged.
                if(cfg_dp_count != dp)
                {
                    cfg_dp_count = dp;
                    cfg_dp_weight = Convert.ToInt32(Math.Pow(10, dp));
                    cfg_dp_format = "F" + dp.ToString();

                    box_value = (double)value / cfg_dp_weight;
                    box_min = (double)min / cfg_dp_weight;
                    box_max = (double)max / cfg_dp_weight;

                    box.Text = box_value.ToString(cfg_dp_format);
                }
            }

            public void ValueRead()
            {
                // Refreshes the display from config only, with no handler call and no range check.
                value = CfgDataRead(cfg_offset, cfg_type);
                box_value = (double)value / cfg_dp_weight;
                box.Text = box_value.ToString(cfg_dp_format);
            }

            public void InitValueRead()
            {
                // Calls the handler with the stored value every time, whether or not it changed,
                // and before the text updates. Out-of-range values are kept as they are and only
                // raise the flag.
                value = CfgDataRead(cfg_offset, cfg_type);
                if(box_func != null)
                {
                    box_func(value);
                }

                box_value = (double)value / cfg_dp_weight;
                box.Text = box_value.ToString(cfg_dp_format);

                if (value > max || value < min)
                {
                    FormMain.CfgDataInValid = true;
                }
            }

            public int RawValueRead()
            {
                return CfgDataRead(cfg_offset, cfg_type);
            }

            public void ValueWrite()
            {
                // Recomputes the raw value from the last accepted number. Convert.ToInt32 rounds
                // to the nearest integer, with ties going to the even one.
                value = Convert.ToInt32(box_value * cfg_dp_weight);

                CfgDataWrite(cfg_offset, cfg_type, value);
            }

            public void ValueSet(int value)
            {
                // Clamps the raw value. Example: with max 5000 and DP 2, ValueSet(6000) stores
                // 5000 and shows "50.00".
                if (value > max)
                {
                    value = max;
                }
                else if (value < min)
                {
                    value = min;
                }

                this.value = value;

                box_value = (double)value / cfg_dp_weight;
                box.Text = box_value.ToString(cfg_dp_format);
                errorProvider.SetError(box, "");

                // The handler runs only when the value differs from the last one reported, so
                // repeating the same value notifies once.
                if (value0 != value)
                {
                    value0 = value;
                    if (box_func != null)
                    {
                        box_func(value);
                    }
                }
            }

            public int ValueGet()
            {
                // Also refreshes the value field from the last accepted number.
                value = Convert.ToInt32(box_value * cfg_dp_weight);

                return value;
            }

            public void Enable(bool enable)
            {
                label.Enabled = enable;
                box.Enabled = enable;
            }

            public void Visible(bool enable)
            {
                label.Visible = enable;
                box.Visible = enable;
            }

            public Size GetSize()
            {
                return box.Size;
            }

            private void box_Validating(object sender, System.ComponentModel.CancelEventArgs e)
            {
                TextBox tb = (TextBox)sender;
                double Text;
                int IntText;

                // For non-float types with DP 0, a non-integer text cancels but parsing continues.
                // "12.5" then passes the double parse and range check yet stays cancelled, so
                // box_value is not updated and the integer message remains, unless a range message
                // replaces it.
                if (cfg_type != CfgDataType.FLOAT)
                {
                    if(cfg_dp_count == 0)
                    {
                        if (!(int.TryParse(tb.Text, out IntText)))
                        {
                            e.Cancel = true;
                            errorProvider.SetError(tb, "Please Input a Integer");
                        }
                    }
                }

                // Parses with the current culture. The range is checked in display units, so with
                // DP 2 and limits 0..5000, "50.01" is rejected.
                if (double.TryParse(tb.Text, out Text) == true)
                {
                    // box_value takes only a text that passes every check.
                    if (Text < box_min)
                    {
                        e.Cancel = true;
                        errorProvider.SetError(tb, "Please Input a Number ≥ " + box_min.ToString(cfg_dp_format));
                        return;
                    }
                    else if (Text > box_max)
                    {
                        e.Cancel = true;
                        errorProvider.SetError(tb, "Please Input a Number ≤ " + box_max.ToString(cfg_dp_format));
                        return;
                    }
                    if (!e.Cancel)
                    {
                        box_value = Text;
                    }
                }
                else
                {
                    e.Cancel = true;
                    errorProvider.SetError(tb, "Please Input a Number");
                }
            }

            private void box_Validated(object sender, System.EventArgs e)
            {
                TextBox tb = (TextBox)sender;

                // Reformats the accepted number to DP digits and derives the raw value. With DP 2,
                // "3.1" becomes "3.10" and value 310, and "3.14159" becomes "3.14" and value 314.
                tb.Text = box_value.ToString(cfg_dp_format);
                value = Convert.ToInt32(box_value * cfg_dp_weight);

                // Clears any earlier error message left by a cancelled entry.
                errorProvider.SetError(tb, "");

                if (value0 != value)
                {
                    value0 = value;
                    if (box_func != null)
                    {
                        box_func(value);
                    }
                }
            }
        }

        //*******************************************************
        //    
        //    Ex Float TextBox
        //    
        //*******************************************************

        public partial class ExTextBoxFloat
        {
            private const int LABEL_Y_OFFSET = 3;
            private const int LABEL_WIDTH = 100;
            private const int TEXTBOX_HEIGHT = 100;

            private Label label;
            private TextBox box;

            /// <summary>
            /// Offsets of the mantissa, read as U32, and of the exponent, read as S8.
            /// </summary>
            private int cfg_offset_m;
            private int cfg_offset_e;
            /// <summary>
            /// Scientific format with one digit before the point and six after, so seven
            /// significant digits show. For example, 1500 is shown as "1.500000E3".
            /// </summary>
            private string cfg_dp_format = "#.000000E0";

            /// <summary>
            /// These hold real values directly, with no raw integer scaling as ExTextBox uses.
            /// </summary>
            private double value0;
            private double value;
            private double min;
            private double max;
            private double box_value;
            private double box_min;
            private double box_max;

            /// <summary>
            /// The handler receives the decoded double.
            /// </summary>
            private CfgCallbackDouble box_func;
            private ErrorProvider errorProvider;

            public ExTextBoxFloat(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset_Man, int Offset_Exp, string Label, double Minimum, double Maximum, CfgCallbackDouble handler, ErrorProvider errProvider)
            {
                ExTextBoxInit(Ctrl, X, Y, W, Offset_Man, Offset_Exp, Label, Minimum, Maximum, handler, errProvider, LABEL_WIDTH);
            }

            public ExTextBoxFloat(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset_Man, int Offset_Exp, string Label, double Minimum, double Maximum, CfgCallbackDouble handler, ErrorProvider errProvider, int LabelWidth)
            {
                ExTextBoxInit(Ctrl, X, Y, W, Offset_Man, Offset_Exp, Label, Minimum, Maximum, handler, errProvider, LabelWidth);
            }

            private void ExTextBoxInit(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset_Man, int Offset_Exp, string Label, double Minimum, double Maximum, CfgCallbackDouble handler, ErrorProvider errProvider, int LabelWidth)
            {
                int MantissaTmp;
                int ExpTmp;

                cfg_offset_m = Offset_Man;
                cfg_offset_e = Offset_Exp;

                MantissaTmp = CfgDataRead(Offset_Man, CfgDataType.U32);
                ExpTmp      = CfgDataRead(Offset_Exp, CfgDataType.S8);
                // The value is mantissa × 10^(exponent − 6). Mantissa 1500000 with exponent 3
                // gives 1500.0; with exponent 0 it gives 1.5. A seven-digit mantissa therefore
                // matches the displayed digits, and the exponent matches the displayed one.
                box_value = value0 = value = MantissaTmp * Math.Pow ( 10, (ExpTmp - 6));

                box_min = min = Minimum;
                box_max = max = Maximum;
                errorProvider = errProvider;

                label = new Label();
                label.Location = new Point(X, Y + LABEL_Y_OFFSET);
                label.AutoSize = true;
                label.Text = Label;

                box = new TextBox();
                box.Size = new Size(W, TEXTBOX_HEIGHT);
                box.Location = new Point(X + LabelWidth, Y);
                box.Text = box_value.ToString(cfg_dp_format);

                box_func = handler;
                box.Validating += new System.ComponentModel.CancelEventHandler(box_Validating);
                box.Validated += new EventHandler(box_Validated);

                Ctrl.Add(label);
                Ctrl.Add(box);
            }

            /// <summary>
            /// Takes an int bound for a double value and applies no scaling. It does not clamp and
            /// is ignored while the box is disabled.
            /// </summary>
            public void SetMin(int min)
            {
                if (box.Enabled == false)
                {
                    return;
                }

                this.min = min;
                box_min = min;

                if (value < min)
                {
                    errorProvider.SetError(box, "Please Input a Number ≥ " + box_min.ToString(cfg_dp_format));
                }
            }

            public void SetMax(int max)
            {
                if (box.Enabled == false)
                {
                    return;
                }

                this.max = max;
                box_max = max;

                if (value > max)
                {
                    errorProvider.SetError(box, "Please Input a Number ≤ " + box_max.ToString(cfg_dp_format));
                }
            }

            public void SetMinMax(int min, int max)
            {
                if (box.Enabled == false)
                {
                    return;
                }

                // Clamps the current value into the whole-number limits, then hands it to
                // ValueSet.
                this.min = min;
                box_min = min;
                if (value < min)
                {
                    value = min;
                }

                this.max = max;
                box_max = max;
                if (value > max)
                {
                    value = max;
                }

                ValueSet(value);
            }

            public void ValueRead()
            {
                int MantissaTmp;
                int ExpTmp;

                // Decodes the value the same way as construction and sets both value and
                // box_value, with no handler call and no range check.
                MantissaTmp = CfgDataRead(cfg_offset_m, CfgDataType.U32);
                ExpTmp = CfgDataRead(cfg_offset_e, CfgDataType.S8);
                box_value = value = MantissaTmp * Math.Pow(10, (ExpTmp - 6));

                box.Text = box_value.ToString(cfg_dp_format);
            }

            public void InitValueRead()
            {
                int MantissaTmp;
                int ExpTmp;

                MantissaTmp = CfgDataRead(cfg_offset_m, CfgDataType.U32);
                ExpTmp      = CfgDataRead(cfg_offset_e, CfgDataType.S8);
                // Calls the handler with the decoded value before updating the text, then raises
                // the shared flag if the value is outside min..max.
                value = MantissaTmp * Math.Pow(10, (ExpTmp - 6));

                if (box_func != null)
                {
                    box_func(value);
                }

                box_value = value;
                box.Text = box_value.ToString(cfg_dp_format);

                if(value > max || value < min)
                {
                    FormMain.CfgDataInValid = true;
                }
            }

            public double RawValueRead()
            {
                int MantissaTmp;
                int ExpTmp;

                // Returns the decoded stored value, which may differ from what the box currently
                // shows.
                MantissaTmp = CfgDataRead(cfg_offset_m, CfgDataType.U32);
                ExpTmp = CfgDataRead(cfg_offset_e, CfgDataType.S8);
                return (MantissaTmp * Math.Pow(10, (ExpTmp - 6)));
            }
        }
    }
}
