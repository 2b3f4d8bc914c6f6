// Stand-in for Nevron.UI.WinForm.Controls (commands and menus): NContextMenu shows its commands
// in a WinForms ContextMenuStrip, drawing item text through the menu window's renderer, and
// raises CommandClick for the chosen command.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    using Graphics = System.Drawing.Graphics;

    public enum CommandState { Normal, Hot, Pressed, Expanded }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(NCommand command)
        {
            Command = command;
        }

        public NCommand Command { get; private set; }
    }

    public class NCommandProperties
    {
        public string Text { get; set; } = string.Empty;
        public Font Font { get; set; }
        public object Tag { get; set; }
        public ImageList ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool BeginGroup { get; set; }
    }

    public class NCommandVisualState
    {
        public CommandState State { get; set; }
    }

    public class NCommandCollection : Collection<NCommand>
    {
    }

    /// <summary>
    /// A menu entry; entries with Commands of their own open a submenu.
    /// </summary>
    public class NCommand
    {
        public NCommandProperties Properties { get; } = new NCommandProperties();
        public NCommandCollection Commands { get; } = new NCommandCollection();
        public NCommandVisualState VisualState { get; } = new NCommandVisualState();
        public bool Checked { get; set; }
        public bool Enabled { get; set; } = true;
    }

    /// <summary>
    /// Window or bar that shows commands; renderers read its font and palette.
    /// </summary>
    public class NCommandParent
    {
        public Font Font { get; set; } = Control.DefaultFont;
        public NPalette Palette { get; } = new NPalette();
    }

    public class NMenuWindow : NCommandParent
    {
        public NMenuRenderer Renderer { get; set; }
    }

    /// <summary>
    /// Draws a command's text inside the text rectangle the menu gives it.
    /// </summary>
    public class NCommandRenderer
    {
        internal Rectangle textRectangle;
        private Brush textBrush = SystemBrushes.ControlText;
        private StringFormat stringFormat = new StringFormat();

        public NCommandRenderer(NCommandParent parent)
        {
            Parent = parent;
        }

        public NCommandParent Parent { get; private set; }

        public NPalette Palette
        {
            get { return Parent != null ? Parent.Palette : new NPalette(); }
        }

        public void UpdateStringFormat()
        {
            stringFormat = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
        }

        public void UpdateTextBrush(NCommand command)
        {
            textBrush = command.Enabled ? new SolidBrush(Palette.ControlText) : SystemBrushes.GrayText;
        }

        public Rectangle GetTextRect(NCommand command)
        {
            return textRectangle;
        }

        public virtual void DrawText(NCommand command, Graphics graphics)
        {
            graphics.DrawString(command.Properties.Text, command.Properties.Font ?? Parent.Font, textBrush, textRectangle, stringFormat);
        }
    }

    public class NMenuRenderer : NCommandRenderer
    {
        public NMenuRenderer(NMenuWindow menuWindow) : base(menuWindow)
        {
        }
    }

    public class NMenuOptions
    {
        public Font Font { get; set; }
        public bool Shadow { get; set; }
    }

    /// <summary>
    /// Context menu of NCommands. Show builds a ContextMenuStrip from Commands; clicking an entry
    /// without subcommands calls OnCommandClick, which raises CommandClick.
    /// </summary>
    public class NContextMenu : Component
    {
        private ContextMenuStrip menuStrip;

        public NCommandCollection Commands { get; } = new NCommandCollection();
        public NPalette Palette { get; } = new NPalette();
        public PaletteInheritance PaletteInheritance { get; set; }
        public NMenuOptions MenuOptions { get; } = new NMenuOptions();
        public NMenuWindow MenuWindow { get; } = new NMenuWindow();

        public event CommandEventHandler CommandClick;

        public virtual void Show(Point screenLocation)
        {
            Show(null, screenLocation);
        }

        public virtual void Show(object owner, Point screenLocation)
        {
            if (menuStrip != null)
                menuStrip.Dispose();
            menuStrip = new ContextMenuStrip { Font = MenuOptions.Font ?? MenuWindow.Font, Renderer = new CommandStripRenderer(MenuWindow) };
            AddItems(menuStrip.Items, Commands);
            menuStrip.Show(screenLocation);
        }

        protected virtual void OnCommandClick(object sender, CommandEventArgs e)
        {
            CommandClick?.Invoke(sender, e);
        }

        private void AddItems(ToolStripItemCollection items, NCommandCollection commands)
        {
            foreach (NCommand command in commands)
            {
                if (command.Properties.BeginGroup && items.Count > 0)
                    items.Add(new ToolStripSeparator());
                ToolStripMenuItem item = new ToolStripMenuItem(command.Properties.Text) { Tag = command, Checked = command.Checked, Enabled = command.Enabled };
                ImageList images = command.Properties.ImageList;
                if (images != null && command.Properties.ImageIndex >= 0 && command.Properties.ImageIndex < images.Images.Count)
                    item.Image = images.Images[command.Properties.ImageIndex];
                if (command.Commands.Count > 0)
                    AddItems(item.DropDownItems, command.Commands);
                else
                    item.Click += (sender, e) => OnCommandClick(this, new CommandEventArgs(command));
                items.Add(item);
            }
        }

        /// <summary>
        /// Hands item text to the menu window's renderer, with the command's visual state set.
        /// </summary>
        private class CommandStripRenderer : ToolStripProfessionalRenderer
        {
            private readonly NMenuWindow menuWindow;

            public CommandStripRenderer(NMenuWindow initMenuWindow)
            {
                menuWindow = initMenuWindow;
            }

            protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
            {
                NCommand command = e.Item.Tag as NCommand;
                if (command == null || menuWindow.Renderer == null)
                {
                    base.OnRenderItemText(e);
                    return;
                }
                command.VisualState.State = e.Item.Pressed ? CommandState.Pressed : e.Item.Selected ? CommandState.Hot : CommandState.Normal;
                menuWindow.Renderer.textRectangle = e.TextRectangle;
                menuWindow.Renderer.DrawText(command, e.Graphics);
            }
        }
    }
}
