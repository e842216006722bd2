/*
 * Localizes WinForms text from the resources of a given form type. SetLang walks the form's
 * controls recursively, including ToolStrip items with their drop-downs and ListView column
 * headers. It replaces the text of anything whose Tag is a resource key. All lookups go through
 * FindString, which caches one ResourceManager per form type. FindString returns null for a null
 * key, an unknown key or missing resources, so callers keep their current text.
 */
using System;
using System.Collections.Concurrent;
using System.Resources;
using System.Windows.Forms;

namespace cylaTia.Global
{
    /// <summary>
    /// 界面文字：从窗体的资源文件（如 MainForm.resx）读取
    /// </summary>
    public class LanguageHelper
    {
        /// <summary>
        /// Shared across calls; GetOrAdd keeps one manager per type even when called from several
        /// threads.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, ResourceManager> managers = new ConcurrentDictionary<Type, ResourceManager>();

        /// <summary>
        /// 资源中没有该键时返回键本身
        /// </summary>
        public static string GetString(string key, Type formType)
        {
            return FindString(key, formType) ?? key;
        }

        /// <summary>
        /// Tag 为资源键的控件、菜单项和列表列，其文字换成资源中的文字
        /// </summary>
        public static void SetLang(Form form, Type formType)
        {
            SetControlsLang(form.Controls, formType);
        }

        private static void SetControlsLang(Control.ControlCollection controls, Type formType)
        {
            foreach (Control control in controls)
            {
                // A Tag that is not a string becomes a null key, which leaves Text unchanged.
                control.Text = FindString(control.Tag as string, formType) ?? control.Text;
                if (control is ToolStrip)
                {
                    SetItemsLang(((ToolStrip)control).Items, formType);
                }
                if (control is ListView)
                {
                    foreach (ColumnHeader column in ((ListView)control).Columns)
                    {
                        column.Text = FindString(column.Tag as string, formType) ?? column.Text;
                    }
                }
                // Recursing into child controls reaches panels and group boxes at any depth.
                SetControlsLang(control.Controls, formType);
            }
        }

        private static void SetItemsLang(ToolStripItemCollection items, Type formType)
        {
            foreach (ToolStripItem item in items)
            {
                item.Text = FindString(item.Tag as string, formType) ?? item.Text;
                if (item is ToolStripDropDownItem)
                {
                    SetItemsLang(((ToolStripDropDownItem)item).DropDownItems, formType);
                }
            }
        }

        private static string FindString(string key, Type formType)
        {
            if (key == null)
            {
                return null;
            }
            try
            {
                // GetString returns null for an unknown key. If the type has no embedded
                // resources, it throws the exception caught below.
                return managers.GetOrAdd(formType, type => new ResourceManager(type)).GetString(key);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
