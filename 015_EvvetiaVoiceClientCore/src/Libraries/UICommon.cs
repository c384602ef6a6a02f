/*
 * Shows checkable file items in a list, where each Item keeps its text, check result, error and
 * any attached data, and displays its Text. ItemsContainer lets only one item be checked unless
 * MultiSelect is on, and tells SelectionChanged subscribers after every change. Between
 * SetWaitState and SetNormatState it swaps the list for a centred waiting text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evvetia.ValidationMessage.Enums;
using Evvetia.Voice.Datasource.Data;

namespace UICommon
{
    /// <summary>
    /// Элемент списка файлов: текст, результат проверки и ошибка
    /// </summary>
    public class Item
    {
        public Item(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public CheckRuleResult CheckResult { get; set; }
        public DataError DataError { get; set; }
        public object Data { get; set; }

        public override string ToString() => Text;
    }

    /// <summary>
    /// Список элементов с отметками выбора; в состоянии ожидания показывает текст ожидания
    /// </summary>
    public class ItemsContainer : UserControl
    {
        private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        private readonly Label _wait = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Visible = false };

        public ItemsContainer()
        {
            Controls.Add(_list);
            Controls.Add(_wait);
            _list.ItemCheck += (s, e) =>
            {
                // In single-select mode, checking an item unchecks every other one; those unchecks
                // re-enter this handler with Unchecked, which skips the loop.
                if (!MultiSelect && e.NewValue == CheckState.Checked)
                    for (var i = 0; i < _list.Items.Count; i++)
                        if (i != e.Index)
                            _list.SetItemChecked(i, false);
                // ItemCheck fires before the item's state changes, so SelectionChanged is posted
                // to run afterwards, when CheckedItems already holds the new state; each
                // re-entered uncheck posts one more.
                BeginInvoke(new Action(() => SelectionChanged?.Invoke(this, EventArgs.Empty)));
            };
        }

        public event EventHandler SelectionChanged;

        public bool MultiSelect { get; set; }

        public bool DisableSelection
        {
            get => !_list.Enabled;
            set => _list.Enabled = !value;
        }

        public bool VisibleStationCode { get; set; }

        public void AddItems(Item[] items)
        {
            _list.Items.AddRange(items.Cast<object>().ToArray());
        }

        public void Clear()
        {
            _list.Items.Clear();
        }

        /// <summary>
        /// Returns a copy, so later changes to the list do not alter what the caller holds.
        /// </summary>
        public IEnumerable<Item> GetSelectedItems() => _list.CheckedItems.Cast<Item>().ToList();

        public void SetWaitState(string text)
        {
            _wait.Text = text;
            _wait.Visible = true;
            _wait.BringToFront();
            _list.Visible = false;
        }

        public void SetNormatState()
        {
            _wait.Visible = false;
            _list.Visible = true;
        }
    }
}
