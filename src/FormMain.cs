/*
 * Holds the numerical-range overloads for the configuration menu;
 * cfg_menu_numerical_range_is_4digits returns false for every output mask, and the other overloads
 * change no state.
 */
using System;
using System.Windows.Forms;

namespace SELDALIX
{
    public partial class FormMain : Form
    {
        void cfg_menu_numerical_range_init()
        {
        }

        bool cfg_menu_numerical_range_is_4digits(ushort usOutputMask)
        {
            return false;
        }

        void cfg_menu_numerical_range_init(ushort usOutputMask)
        {
        }

        void cfg_menu_numerical_range(Int32 digits, Int32 min, Int32 max)
        {
        }

        void cfg_menu_numerical_range(Int32 digits, Int32 min, Boolean span_ex)
        {
        }
    }
}
