/*
 * Supplies the ribbon and application-menu entries as static ControlData properties, each built on
 * its first read and then kept in one shared dictionary under a string key, so every binding to a
 * property receives the same object for the life of the process. Every getter uses the same lock
 * and the same dictionary, so the key, not the property name, decides which object comes back. The
 * objects carry only labels, relative icon URIs, tooltips, KeyTips and, for a few, a built-in
 * ApplicationCommands routed command; the work behind a button belongs to whatever code handles
 * that command or reads the control. No call order is needed: any property may be read first. This
 * class is separate from the static ViewModel in Simple.ImageControls.ViewModel, which holds the
 * shared BrowserData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Simple.View.ViewModel
{
    /// <summary>
    /// View Model contains data (functions/properties/etc) that can be bound to the WPF control.
    /// </summary>
    public static class ViewModel
    {
        #region Variables

        /// <summary>
        /// Guards every cache lookup and insert, so concurrent first reads of one property build a
        /// single instance and never see the dictionary mid-insert.
        /// </summary>
        static private Object _lockObject = new Object();
        /// <summary>
        /// One cache shared by every property, keyed by the string in each getter's local name.
        /// Keys must be unique across the whole class: two getters using the same key return
        /// whichever object was stored first, whatever its type.
        /// </summary>
        static private Dictionary<string, ControlData> _dataCollection = new Dictionary<string, ControlData>();

        /// <summary>
        /// Footer text for tooltips. No getter in this class assigns it.
        /// </summary>
        private const string HelpFooterTitle = "Press F1 for more help.";

        #endregion

        #region AppMenu Properties

        /// <summary>
        /// Application-menu entry for opening the manual. Its key "AppMenuHelp" stays apart from
        /// the ribbon Help button's key "Help", so the two are distinct objects with different
        /// image sizes.
        /// </summary>
        public static ControlData AppMenuHelp
        {
            // Same pattern in every getter: take the lock, build the data on the first read, cache
            // it, and return the cached instance on every later read.
            get
            {
                // _lockObject is private and static, and no getter reads another property while
                // holding it, so a thread never waits on itself here. The lock only orders first
                // reads against each other, and later reads pass through it just to reach the
                // cached entry.
                lock (_lockObject)
                {
                    // The key is a plain literal, not nameof(AppMenuHelp). Here the key and the
                    // property name agree, but many getters below use a key unlike their property
                    // name, so any lookup by string must copy the literal from the getter itself.
                    string name = "AppMenuHelp";
                    // ContainsKey followed by the indexer is two lookups. Both run inside the
                    // lock, so no other thread can insert between them.
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // This description is the same text as the ribbon Help button's. Each
                        // getter holds its own literal, so editing one tooltip leaves the other as
                        // it was.
                        string tipDescription = "Open the manual (PDF)";
                        // Application-menu items set only SmallImage. A 32-pixel file is used here
                        // as the menu's small image.
                        ApplicationMenuItemData data = new ApplicationMenuItemData
                        {
                            Label = "Help",
                            SmallImage = new Uri("Images/Help_32.png", UriKind.Relative),
                            ToolTipDescription = tipDescription,
                            KeyTip = "H",
                        };

                        // Assigning through the indexer would replace an existing entry where Add
                        // would throw. The ContainsKey test just above, made under the same lock,
                        // makes the key absent at this point, so the two behave alike here.
                        _dataCollection[name] = data;
                    }
                    // Callers share this instance. Any change a caller makes to it, such as
                    // IsEnabled or Label, is seen by every control bound to it.
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Print entry of the application menu. The data sets no Command, so choosing it runs
        /// nothing unless the menu item it is bound to is given an action by the code that builds
        /// the menu.
        /// </summary>
        public static ControlData AppMenuPrint
        {
            get
            {
                lock (_lockObject)
                {
                    // No ribbon button in this class uses a "Print" key, so this object is the
                    // only print entry the cache holds.
                    string name = "AppMenuPrint";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Application-menu items set a ToolTipDescription but no ToolTipTitle; all
                        // five in this region have that shape.
                        string tipDescription = "Print document";
                        // The object is stored and returned as ControlData. Code that needs
                        // members of ApplicationMenuItemData has to cast the value, and that cast
                        // succeeds because ApplicationMenuItemData is the runtime type built here.
                        ApplicationMenuItemData data = new ApplicationMenuItemData
                        {
                            Label = "Print",
                            SmallImage = new Uri("Images/Print_32.png", UriKind.Relative),
                            ToolTipDescription = tipDescription,
                            KeyTip = "P",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// The cache key below is spelled as it stands. Any other code that looks this entry up by
        /// string must use the same spelling.
        /// </summary>
        public static ControlData AppMenuDefault
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "AppMenuDefaualt";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Label and tooltip description are the same string, so hovering over the
                        // item shows nothing beyond the menu text.
                        string tipDescription = "Restore Default Layout";
                        // KeyTip "D" is used again by Redo, Delete, Different Resolution and
                        // RemoveFromFavorites. KeyTips are offered per menu or tab as it opens, so
                        // a repeated letter only matters among controls shown at the same time.
                        ApplicationMenuItemData data = new ApplicationMenuItemData
                        {
                            Label = "Restore Default Layout",
                            SmallImage = new Uri("Images/Default_32.png", UriKind.Relative),
                            ToolTipDescription = tipDescription,
                            KeyTip = "D",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Licence entry of the application menu. RibbonMenu raises its ShowActivation event from
        /// menuActivate_Click; this data object holds no reference to that handler or to the event.
        /// </summary>
        public static ControlData AppMenuActivate
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "AppMenuActivate";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // The slash in "Activate/Transfer License" is plain text in the label; in
                        // WPF only an underscore marks an access key.
                        string tipDescription = "Activate/Transfer License";
                        ApplicationMenuItemData data = new ApplicationMenuItemData
                        {
                            Label = "Activate/Transfer License",
                            SmallImage = new Uri("Images/Activate_32.png", UriKind.Relative),
                            ToolTipDescription = tipDescription,
                            KeyTip = "A",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Exit entry. Its icon, like every other application-menu icon in this region, is a _32
        /// file assigned to SmallImage, and KeyTip "X" is also on Cut and Export.
        /// </summary>
        public static ControlData AppMenuExit
        {
            get
            {
                // Exit uses KeyTip "X", so no other application-menu item may use "X".
                lock (_lockObject)
                {
                    string name = "AppMenuExit";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipDescription = "Exit";
                        ApplicationMenuItemData data = new ApplicationMenuItemData
                        {
                            Label = "Exit",
                            SmallImage = new Uri("Images/X_Red_32.png", UriKind.Relative),
                            ToolTipDescription = tipDescription,
                            KeyTip = "X",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        #endregion

        #region Clipboard Group Properties

        /// <summary>
        /// Group header for the clipboard controls. The group's own KeyTip "ZC" opens it when the
        /// ribbon is collapsed.
        /// </summary>
        public static ControlData Clipboard
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Clipboard";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // GroupData takes the key as its header text, so renaming the key also
                        // changes the visible group name.
                        GroupData data = new GroupData(name);
                        // The group reuses Paste's icon files, so the Clipboard group header and
                        // the Paste button show the same picture at both sizes.
                        data.SmallImage = new Uri("Images/Paste_16x16.png", System.UriKind.Relative);
                        data.LargeImage = new Uri("Images/Paste_32x32.png", System.UriKind.Relative);
                        data.KeyTip = "ZC";

                        // Groups go into the same dictionary as the buttons, so a button whose key
                        // were also "Clipboard" would get this GroupData back instead of its own
                        // object.
                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Binding to ApplicationCommands.Paste lets WPF routing enable or disable the button
        /// through whichever focused element handles Paste. Ctrl+V in the title describes that
        /// built-in gesture; no key binding is added here.
        /// </summary>
        public static ControlData Paste
        {
            get
            {
                lock (_lockObject)
                {
                    // Key, Label and cache identity are all "Paste"; the initializer copies name
                    // into Label, so changing the key also changes the button text.
                    string name = "Paste";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Paste (Ctrl+V)";
                        // The text names both folders and documents as targets. The data holds no
                        // target of its own, so what is pasted where is decided by the code that
                        // handles ApplicationCommands.Paste for the element that has focus.
                        string tipDescription = "Paste files/pages from clipboard to current folder or document.";
                        // Only SmallImage is set, as on Cut; Copy and ClipCopy set a LargeImage
                        // too, so only those two can be laid out at large size with an icon.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Paste_16x16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            Command = ApplicationCommands.Paste,
                            KeyTip = "V",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Uses ApplicationCommands.Cut, so enabled state comes from the routed command's
        /// CanExecute handlers, not from this data.
        /// </summary>
        public static ControlData Cut
        {
            get
            {
                lock (_lockObject)
                {
                    // As with Paste, the key doubles as the label, and no other getter uses "Cut".
                    string name = "Cut";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Ctrl+X is the built-in input gesture of ApplicationCommands.Cut, so the
                        // title states a shortcut that comes with the command itself.
                        string tipTitle = "Cut (Ctrl+X)";
                        string tipDescription = "Move selected files/pages using Cut to Clipboard.";
                        // KeyTip "X" also appears on Export and AppMenuExit.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Cut_16x16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            Command = ApplicationCommands.Cut,
                            KeyTip = "X",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Plain Copy button. ClipCopy below binds the same command and the same KeyTip "C", so
        /// only one of the two should sit in a given group.
        /// </summary>
        public static ControlData Copy
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Copy" is the label as well; ClipCopy shows the same label "Copy" under
                    // its own key "ClipCopy", so the two are separate objects.
                    string name = "Copy";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Copy's title is the same as ClipCopy's; the descriptions differ, files
                        // or pages here and files only on ClipCopy's main half.
                        string tipTitle = "Copy (Ctrl+C)";
                        string tipDescription = "Copy selected files/pages using Copy to Clipboard.";
                        // Both icon sizes are set, from the same Copy_16x16 and Copy_32x32 files
                        // that ClipCopy uses.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            LargeImage = new Uri("Images/Copy_32x32.png", UriKind.Relative),
                            SmallImage = new Uri("Images/Copy_16x16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            Command = ApplicationCommands.Copy,
                            KeyTip = "C",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Undo and Redo bind the built-in routed commands. The labels here do not decide what is
        /// undone; the handler that receives the command does.
        /// </summary>
        public static ControlData Undo
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Undo";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Ctrl+Z is the built-in input gesture of ApplicationCommands.Undo, so the
                        // title describes a shortcut the command already carries.
                        string tipTitle = "Undo (Ctrl+Z)";
                        string tipDescription = "Undo all changes to current file.";
                        // The icon files are named undo_16 and undo_32 in lower case, while
                        // ClearSearch refers to an Undo_16.png with a capital U.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/undo_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/undo_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            Command = ApplicationCommands.Undo,
                            KeyTip = "Z",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Redo
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Redo";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // No shortcut appears in this title, unlike Undo's. Redo's KeyTip is "D"
                        // because "R" is taken elsewhere in the group.
                        string tipTitle = "Redo";
                        // ApplicationCommands.Redo carries Ctrl+Y as its built-in gesture. The
                        // description ties Redo to an earlier Undo, and this data holds no undo
                        // history itself; that history lives with whatever handles the two
                        // commands.
                        string tipDescription = "Redo changes after an Undo operation.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/redo_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/redo_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            Command = ApplicationCommands.Redo,
                            KeyTip = "D",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Split button: the main half runs ApplicationCommands.Copy, and the drop-down half opens
        /// the ClipCopyFile, ClipCopyRegion and ClipCopyText items.
        /// </summary>
        public static ControlData ClipCopy  // Completely replace old copy button
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "ClipCopy" with label "Copy": the visible text matches the plain Copy
                    // button while the cache keeps two separate objects.
                    string name = "ClipCopy";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // One title serves both halves: it is set again on DropDownButtonData
                        // below, so hovering over either half shows "Copy (Ctrl+C)" and only the
                        // descriptions tell them apart.
                        string tipTitle = "Copy (Ctrl+C)";
                        string tipDescription = "Copy selected files using Copy to Clipboard.";
                        // tipDescription2 goes to the arrow half and names files, region and text,
                        // which matches the ClipCopyFile, ClipCopyRegion and ClipCopyText items.
                        string tipDescription2 = "Copy selected files, region or text using Copy to Clipboard.";
                        // The object is a SplitButtonData stored as ControlData, so a caller that
                        // wants DropDownButtonData from the cached value has to cast it to
                        // SplitButtonData first.
                        SplitButtonData data = new SplitButtonData
                        {
                            Label = "Copy",
                            LargeImage = new Uri("Images/Copy_32x32.png", UriKind.Relative),
                            SmallImage = new Uri("Images/Copy_16x16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            Command = ApplicationCommands.Copy,
                            KeyTip = "C",
                        };
                        // DropDownButtonData is the arrow part of the split button. It needs its
                        // own tooltip and KeyTip, because the defaults set above apply only to the
                        // main half.
                        data.DropDownButtonData.ToolTipTitle = tipTitle;
                        data.DropDownButtonData.ToolTipDescription = tipDescription2;
                        // KeyTip "P" for the arrow part must differ from "C" for the main half, or
                        // key-tip navigation cannot tell them apart.
                        data.DropDownButtonData.KeyTip = "P";

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Key "Copy File" differs from the label "File(s)", because EMailFiles already uses
        /// "File(s)" as its key. Sharing that key would return the e-mail item here.
        /// </summary>
        public static ControlData ClipCopyFile
        {
            get
            {
                lock (_lockObject)
                {
                    // A space in the key is allowed; these keys are only dictionary strings, not
                    // XAML names.
                    string name = "Copy File";
                    // None of the three ClipCopy menu items sets a KeyTip or a Command. Their
                    // tooltips carry both a title and a description, unlike the Split and Convert
                    // presets further down, which set a title only.
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Only SmallImage is set, from CopyFile_16.png; no menu item under this
                        // split button has a large icon.
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = "File(s)",
                            SmallImage = new Uri("Images/CopyFile_16.png", UriKind.Relative),
                            ToolTipTitle = "Copy File(s)",
                            ToolTipDescription = "Copy selected file(s) using Copy to Clipboard.",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Menu item under ClipCopy. It has no Command, so the view must attach the action.
        /// </summary>
        public static ControlData ClipCopyRegion
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Copy Region", label "Region". The tooltip title "Copy Region" is
                    // written out again in the initializer rather than taken from name.
                    string name = "Copy Region";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Copying a region needs a chosen area of the page; this data carries
                        // neither the area nor the copy action.
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = "Region",
                            SmallImage = new Uri("Images/CopyRegion_16.png", UriKind.Relative),
                            ToolTipTitle = "Copy Region",
                            ToolTipDescription = "Copy selected region using Copy to Clipboard.",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Key "Copy Text" keeps this item apart from SearchText, whose key is "Text".
        /// </summary>
        public static ControlData ClipCopyText
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Copy Text";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // "Text" is the label here, the label of SearchText and the label of
                        // AnnotationText; only the keys "Copy Text", "Text" and "AnnoText" keep
                        // the three objects apart in the cache.
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = "Text",
                            SmallImage = new Uri("Images/CopyText_16.png", UriKind.Relative),
                            ToolTipTitle = "Copy Text",
                            ToolTipDescription = "Copy selected text using Copy to Clipboard."
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        #endregion

        #region Search Group Properties

        /// <summary>
        /// Search option toggles. These have no Command; their checked state is read by the search
        /// code, and the label doubles as the cache key.
        /// </summary>
        public static ControlData SearchFolder
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Folder" is short and generic; any new control with the label Folder
                    // needs a different key.
                    string name = "Folder";
                    // None of the five search option toggles (Folder, Subs, RegEx, Auto and Text)
                    // sets an image, so each shows as a text-only button.
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // tipTitle comes from name, so the tooltip title reads "Folder", the same
                        // as the label.
                        string tipTitle = name;
                        string tipDescription = "Match on folder path as well as filename.";
                        // Going by this text, a file C:\Scans\Box\a.pdf would match the pattern
                        // "Scans" only with this on, since its file name alone is "a.pdf".
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "O",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData SearchSubs
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Subs" is also the visible label and the tooltip title; the description
                    // spells out "subfolders".
                    string name = "Subs";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Search all subfolders of the current folder.";
                        // The current folder meant here is the one BrowserData holds as
                        // DisplayFolder; this toggle only records whether the search goes below
                        // it.
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "S",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Toggle meaning the search pattern is read as a regular expression rather than plain
        /// text.
        /// </summary>
        public static ControlData SearchRegEx
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "RegEx";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Use regular expressions to do advanced pattern matching searches.";
                        // KeyTip "R" also appears on RotateRight, Rectangle, ResampleDPI's main
                        // half and Convert's arrow half.
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "R",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData SearchAuto
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Auto";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // BrowserData raises PropertyChanged with "DisplayFolder" each time
                        // DisplayFolder is set, including by Back and Forward; this toggle only
                        // records whether a search should follow such a change.
                        string tipDescription = "Automatically perform search on new folders when selected.";
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "A",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Key "Text" is taken here, so the annotation Text button uses key "AnnoText" to stay
        /// separate.
        /// </summary>
        public static ControlData SearchText
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Text";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Text search is PDF-only, like BrowserData's page text: its PageNumber
                        // setter reads text through PdfText.GetPdfText only when the file type is
                        // PDF and sets the text box to an empty string otherwise.
                        string tipDescription = "Search the text in PDF files and highlight matches.";
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "T",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// No Label is set, so only the icon shows. The key "Find" still serves as the tooltip
        /// title.
        /// </summary>
        public static ControlData Find
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Find";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // The text to find is not held here. BrowserData.FindText holds it and
                        // raises PropertyChanged "FindText" when set, and RibbonMenu makes
                        // BrowserData its DataContext so the Find box can bind to it.
                        string tipDescription = "Execute Search.";
                        // Find is built as a ToggleButtonData, the same type as ClearSearch and
                        // the two search-favorites buttons, rather than as a ButtonData.
                        ToggleButtonData data = new ToggleButtonData
                        {
                            SmallImage = new Uri("Images/Search_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "Q",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// The tooltip title is the raw key "ClearSearch" without a space, because tipTitle is set
        /// from name.
        /// </summary>
        public static ControlData ClearSearch
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "ClearSearch";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // KeyTip "W" is used by no other control in this class.
                        string tipDescription = "Clear the search results.";
                        // This is a ToggleButtonData even though clearing is a one-shot action;
                        // the bound control keeps a checked state until code resets it.
                        ToggleButtonData data = new ToggleButtonData
                        {
                            SmallImage = new Uri("Images/Undo_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "W",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// The tooltip title shows the key "SearchFavorites" as written.
        /// </summary>
        public static ControlData SearchFavorites
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "SearchFavorites";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Add current search to favorites.";
                        // Images/Add_16.png is also AddToFavorites' icon; the folder and search
                        // favorites buttons differ in text and KeyTip, "V" there and "Y" here.
                        ToggleButtonData data = new ToggleButtonData
                        {
                            SmallImage = new Uri("Images/Add_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "Y",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData SearchFavoritesRemove
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "SearchFavoritesRemove";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Remove the current item from the search favorites.";
                        // Images/Remove_16.png is shared with RemoveFromFavorites. KeyTip "J" is
                        // also PDFLine's.
                        ToggleButtonData data = new ToggleButtonData
                        {
                            SmallImage = new Uri("Images/Remove_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "J",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// The variable is declared as SplitButtonData but holds a SplitMenuItemData instance, so
        /// code that casts the cached object must use the runtime type, SplitMenuItemData.
        /// </summary>
        public static ControlData SearchHighlight     // highlight search results (leave previous if there)
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Highlight Results" keeps this apart from SearchHighlightMenu's key
                    // "Highlight", which shares the same tooltip text.
                    string name = "Highlight Results";
                    // Label and tooltip title both come from the key, so this button reads
                    // "Highlight Results" while SearchHighlightMenu reads "Highlight".
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Highlight all matching text search results in selected file(s).";
                        // KeyTip "H" is the same as SearchHighlightMenu's, which is built from the
                        // same PDF Highlight image files.
                        SplitButtonData data = new SplitMenuItemData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/PDF Highlight_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/PDF Highlight_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "H",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Menu item form of highlight, for a drop-down. It is separate from SearchHighlight above
        /// so the two can carry different states.
        /// </summary>
        public static ControlData SearchHighlightMenu  // highlight menu item
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Highlight";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // The description is word for word SearchHighlight's; each getter holds
                        // its own copy of the literal, so the two can be edited apart.
                        string tipDescription = "Highlight all matching text search results in selected file(s).";
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/PDF Highlight_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/PDF Highlight_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "H",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Redact reuses the highlight icons. Only the label, tooltip and KeyTip "I" set it apart
        /// from the highlight item.
        /// </summary>
        public static ControlData SearchRedactMenu  // redact menu item
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Redact";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Redaction covers matches with a black box; the data states this in text
                        // only, and nothing here draws on a page or saves a file.
                        string tipDescription = "Draw a black box (redaction) over matching text search results in selected file(s).";
                        // EmbeddedImage also uses KeyTip "I".
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/PDF Highlight_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/PDF Highlight_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "I",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        #endregion

        #region Select Group Properties

        /// <summary>
        /// Toggles with no Label, so they show as icons only. "O" and "E" match Odd and Even.
        /// </summary>
        public static ControlData SelectOdd
        {
            get
            {
                lock (_lockObject)
                {
                    // Odd counts from one, as the description's 1, 3, 5 shows. A handler working
                    // on zero-based indexes, as BrowserData.PageNumber is, must shift by one:
                    // index 0 is page 1, odd, and index 1 is page 2, even.
                    string name = "Select Odd";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Select odd numbered pages or files (1, 3, 5, etc.).";
                        ToggleButtonData data = new ToggleButtonData
                        {
                            SmallImage = new Uri("Images/SelectOdd_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "O"
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData SelectEven
        {
            get
            {
                lock (_lockObject)
                {
                    // Even means pages 2, 4 and 6, which are zero-based indexes 1, 3 and 5.
                    string name = "Select Even";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Select even numbered pages or files (2, 4, 6, etc.).";
                        ToggleButtonData data = new ToggleButtonData
                        {
                            SmallImage = new Uri("Images/SelectEven_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "E"
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        #endregion

        #region Image Group Properties

        /// <summary>
        /// The title names Ctrl+R, but no input gesture is bound here; the shortcut must be wired
        /// wherever the command or handler is set up.
        /// </summary>
        public static ControlData RotateRight
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Rotate Right" is also the label; the title adds the shortcut text to
                    // it.
                    string name = "Rotate Right";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Tooltip shortcut text: keep it in step with whatever actually binds
                        // Ctrl+R, since nothing here ties them together.
                        string tipTitle = "Rotate Right (Ctrl+R)";
                        string tipDescription = "Rotates the current image 90 degrees clockwise.";
                        // Turning 90 degrees clockwise swaps width and height: a 2550 by 3300
                        // pixel portrait page becomes 3300 by 2550, landscape.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/RotateRight_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/RotateRight_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "R",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData RotateLeft
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Rotate Left";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Rotate Left (Ctrl+L)";
                        // One RotateLeft undoes one RotateRight, and four presses of either bring
                        // the page back to where it started.
                        string tipDescription = "Rotates the current image 90 degrees counter-clockwise.";
                        // KeyTip "L" also appears on Line, MouseSelect, Same Color and EMail's
                        // arrow half.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/RotateLeft_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/RotateLeft_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "L",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// The same image file serves as both small and large icon, so it is scaled at one of the
        /// two sizes.
        /// </summary>
        public static ControlData Deskew
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Deskew";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // The title's Ctrl+K pairs with KeyTip "K"; Different Color and MousePan
                        // use "K" as well.
                        string tipTitle = "Deskew (Ctrl+K)";
                        string tipDescription = "Straightens the page automatically, fixing pages that were crooked when scanned.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Deskew.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Deskew.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "K",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData HolePunchRemove
        {
            get
            {
                lock (_lockObject)
                {
                    // The key equals the label, so renaming the label here also renames the cache
                    // key.
                    string name = "Remove Hole Punches";
                    // tipTitle below repeats the text as a separate literal instead of using name,
                    // so a key rename needs the title changed too if the two are to stay alike.
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Remove Hole Punches";
                        string tipDescription = "Remove black circles from top or side of page caused by hole punches.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/HolePunchRemoval_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/HolePunchRemoval_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "H",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Despeckle
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Despeckle";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // ApplicationCommands.Print carries Ctrl+P as its built-in gesture; this
                        // title names the same keys, and nothing in this class binds either one.
                        string tipTitle = "Despeckle (Ctrl+P)";
                        // The tooltip text is shown to users as written.
                        string tipDescription = "Removes shaded backrounds, stray pixels and other noise.";
                        // KeyTip "P" is shared with AppMenuPrint, QCPages, ThumbPerPage and the
                        // arrow halves of ClipCopy, SplitPDF and ResampleDPI.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Despeckle_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Despeckle_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "P",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData BlackBorder
        {
            get
            {
                lock (_lockObject)
                {
                    // The property is BlackBorder, but the key and label are "Remove Border";
                    // string lookups must use the key.
                    string name = "Remove Border";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Removes black borders around the edges of scanned pages.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/BlackBorder_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/BlackBorder_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "B",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Bound to ApplicationCommands.Delete, whose built-in gesture is the Delete key, matching
        /// "(DEL)" in the title.
        /// </summary>
        public static ControlData Delete      // delete selected pages
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Delete";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Delete (DEL)";
                        // Files or pages: the same button deletes whichever the selection holds.
                        // ApplicationCommands.Delete is enabled by the CanExecute of the element
                        // handling it, so the button can grey out when there is nothing to delete.
                        string tipDescription = "Deletes the selected files or pages.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/DeleteBlack_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/DeleteBlack_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            Command = ApplicationCommands.Delete,
                            KeyTip = "D",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Ctrl+E in the title is informational; no binding is created here.
        /// </summary>
        public static ControlData Rescan      // rescan page
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Rescan";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Rescan (Ctrl+E)";
                        // The current page is the one BrowserData.PageNumber points at. Replacing
                        // it changes the file's content, and ImageViewer.Reload is the method that
                        // decodes the shown page again after such an edit.
                        string tipDescription = "Replace the current page with a new scanned image.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/ReScan_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/ReScan_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "E",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Crop        // crop selected pages
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Crop";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Crop";
                        // Cropping keeps only the chosen area: a 200 by 100 pixel selection on a
                        // 2550 by 3300 page leaves a 200 by 100 image.
                        string tipDescription = "Reduce the image to the selected area, discarding anything outside the selection.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Crop_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Crop_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "C",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Merge uses the 32-pixel file for its small image as well.
        /// </summary>
        public static ControlData Merge       // merge button
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Merge";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Example: with A, B and C selected and A first, the pages of B and then C
                        // are appended to A. BrowserData's summary says page work such as append
                        // goes through its FileClient.
                        string tipDescription = "Appends all pages from the selected files to the first selected file.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Merge_32.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Merge_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "M",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Barcode action: the tooltip says matching files are renamed from the barcode value.
        /// </summary>
        public static ControlData Barcode      // extract barcode data from pages
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Barcode";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Reads barcodes in selected files and renames them using the barcode value.";
                        // KeyTip "B" is shared with BlackBorder, Burn, MoveBack, BrowseBack and
                        // DetectBlank.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Barcode_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Barcode_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "B",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// The same button covers both PDF and TIFF export despite the icon name.
        /// </summary>
        public static ControlData Export      // export PDF button 
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Export";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Pages or files go to a new file, so the sources stay as they are, unlike
                        // Convert, whose tooltip says it replaces the original.
                        string tipDescription = "Export selected pages/files to a new PDF or TIFF file.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/ExportToPDF_16x16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/ExportToPDF_32x32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "X",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Standalone scan button under key "Scan New". The split button Scan below has key "Scan"
        /// but the same label and Ctrl+N title, so each stays a separate cached object.
        /// </summary>
        public static ControlData ScanNew     // scan new button (insert after)
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Scan New";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Ctrl+N also appears in MoveNext's title; only one of them can own that
                        // gesture wherever shortcuts are bound.
                        string tipTitle = "Scan New (Ctrl+N)";
                        // Same description as Scan's main half; the two objects share only text,
                        // not state.
                        string tipDescription = "Scan a new document.";
                        // Both icon sizes come from ScanNew_16 and ScanNew_32; Scan sets only the
                        // large one.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/ScanNew_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/ScanNew_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "S",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Ribbon Help button with key "Help". It is separate from AppMenuHelp and has no
        /// ToolTipTitle, so only the description shows.
        /// </summary>
        public static ControlData Help        // open manual PDF
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Help";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipDescription = "Open the manual (PDF)";
                        // Unlike AppMenuHelp, which sets only SmallImage, this button sets both
                        // sizes, from Help_16 and Help_32.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Help_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Help_32.png", UriKind.Relative),
                            ToolTipDescription = tipDescription,
                            KeyTip = "H",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData OCR         // OCR text in file
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "OCR";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // BrowserData has OCREnabled and FineReaderLicensed flags; this data reads
                        // neither, so showing or enabling the button by them is up to the code
                        // that binds it.
                        string tipDescription = "Convert selected pages/files to text using Optical Character Recognition.";
                        // Text_16 and Text_32 are also AnnotationText's icons, so a change to
                        // those files shows on both buttons.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Text_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Text_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "O",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Split button for PDF splitting. The arrow part lists the preset items
        /// SplitPDFSinglePages, SplitPDF100PagesMax and SplitPDFCustom.
        /// </summary>
        public static ControlData SplitPDF      // split a PDF file into one or more parts
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Split", not "SplitPDF"; the label and the tooltip title both come from
                    // it.
                    string name = "Split";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Split PDF file.";
                        // The arrow half's description, set below, points at the page presets
                        // rather than at a single split.
                        string tipDescription2 = "Split PDF file using page presets.";
                        // Only LargeImage is set, so the button needs its large size in the layout
                        // to show an icon.
                        SplitButtonData data = new SplitButtonData
                        {
                            Label = name,
                            LargeImage = new Uri("Images/PDF_Split_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "S",
                        };
                        data.DropDownButtonData.ToolTipTitle = tipTitle;
                        data.DropDownButtonData.ToolTipDescription = tipDescription2;
                        // Arrow KeyTip "P" differs from the main half's "S"; ClipCopy and
                        // ResampleDPI use "P" for their arrows as well.
                        data.DropDownButtonData.KeyTip = "P";

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// The leading underscore in the label is WPF access-key syntax: "S" becomes the access
        /// key, and the underscore is not drawn. The same string is the cache key and tooltip
        /// title, so the tooltip shows the underscore literally.
        /// </summary>
        public static ControlData SplitPDFSinglePages       // presets
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "_Single Pages";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // One string is key, label and tooltip title; the split presets set no
                        // description and no KeyTip.
                        string tip = name;
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/SplitPDFSinglePages_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData SplitPDF100PagesMax       // presets
        {
            get
            {
                lock (_lockObject)
                {
                    // "_1" makes "1" the access key in the menu. The tooltip shows the raw string
                    // with its underscore.
                    string name = "_100 Pages Max";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Example: under a 100-page cap, a 250-page PDF splits into parts of 100,
                        // 100 and 50 pages when cut in order. The cap lives only in this text, so
                        // the handler holds its own number.
                        string tip = name;
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/SplitPDF100PagesMax_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData SplitPDFCustom       // custom
        {
            get
            {
                lock (_lockObject)
                {
                    // The underscore before "u" makes "u" the access key, so "C" stays free for
                    // other items in this menu.
                    string name = "C_ustom";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        // This preset carries no page count at all; the count for a custom split
                        // has to come from the code that handles the item.
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/SplitPDFCustom_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// E-mail split button. The main half attaches files, and the drop-down offers EMailFiles
        /// and EMailPages.
        /// </summary>
        public static ControlData EMail       // email files button
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "EMail";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // The main-half tooltip states that a MAPI-compatible mail client must be
                        // present, since the message is built through that client.
                        string tipDescription = "Creates a new email message and attaches selected files to it. MAPI-compatible email client required.";
                        // The arrow half's description adds pages to files and leaves out the note
                        // about the mail client.
                        string tipDescription2 = "Creates a new email message and attaches selected files or pages to it";
                        SplitButtonData data = new SplitButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/EMail_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/EMail_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "M",
                        };
                        data.DropDownButtonData.ToolTipTitle = tipTitle;
                        data.DropDownButtonData.ToolTipDescription = tipDescription2;
                        // Arrow KeyTip "L" differs from the main half's "M"; Merge and
                        // ReferencedImage also use "M".
                        data.DropDownButtonData.KeyTip = "L";

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Convert split button. The main half converts in place, replacing the original files; the
        /// drop-down lists the format presets.
        /// </summary>
        public static ControlData Convert     // convert files
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Convert";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Replacing the original: going by this text, converting a.tif to PDF
                        // leaves a.pdf and no a.tif. ConvertText's label says it keeps the
                        // original instead.
                        string tipDescription = "Convert files to specified format, replacing the original.";
                        string tipDescription2 = "Convert files to specified format using common page type presets.";
                        SplitButtonData data = new SplitButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Convert_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Convert_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "C",
                        };
                        data.DropDownButtonData.ToolTipTitle = tipTitle;
                        data.DropDownButtonData.ToolTipDescription = tipDescription2;
                        // Arrow KeyTip "R" differs from the main half's "C".
                        data.DropDownButtonData.KeyTip = "R";

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Preset key "PDF" is a short generic key; no other control may use "PDF" as its key.
        /// </summary>
        public static ControlData ConvertPDF      // presets
        {
            get
            {
                lock (_lockObject)
                {
                    // The presets that follow use the keys "PDF", "Searchable PDF", "Fix PDF",
                    // "TIFF", "TIFF with Text" and "Text (Keep Original)", each also the label and
                    // tooltip title.
                    string name = "PDF";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        // Only a 16-pixel icon, ConvertPDF_16.png, and no description or KeyTip.
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                        SmallImage = new Uri("Images/ConvertPDF_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData ConvertPDFText   // presets
        {
            get
            {
                lock (_lockObject)
                {
                    // Preset for a PDF with a text layer, kept apart from the plain PDF preset by
                    // its key.
                    string name = "Searchable PDF";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/ConvertPDFText_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData FixPDF   // presets
        {
            get
            {
                lock (_lockObject)
                {
                    // Fix PDF names no repair in its data; what is changed in the file is decided
                    // by whatever handles this item.
                    string name = "Fix PDF";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/FixPDF_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData ConvertTIFF      // presets
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "TIFF" sits beside "TIFF with Text"; dictionary keys match whole
                    // strings, so the shorter key never finds the longer entry.
                    string name = "TIFF";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/ConvertTIFF_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData ConvertTIFFText  // presets
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "TIFF with Text";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/ConvertTIFFText_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData ConvertText  // presets
        {
            get
            {
                lock (_lockObject)
                {
                    // The label states that the source file is kept, unlike the other Convert
                    // presets, which replace it per the Convert tooltip.
                    string name = "Text (Keep Original)";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        // Keeping the original means, going by this label, that a.pdf converted to
                        // text stays and a text file is added beside it.
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/ConvertText_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Key "File(s)" belongs to this item; ClipCopyFile shows the same label under key "Copy
        /// File" to avoid a collision.
        /// </summary>
        public static ControlData EMailFiles   // email files button
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "File(s)";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/EMailFiles_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData EMailPages   // Email Pages button
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Page(s)" is also the label, and no other getter uses it.
                    string name = "Page(s)";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        // Pages of the current file: BrowserData keeps DisplayFile as the current
                        // file and sets OpOnPages when a page thumbnail is chosen.
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/EMailPages_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// QCFiles and QCPages are toggles choosing the scope for page operations: every page of
        /// the selected files, or the selected pages of the current file. Code elsewhere keeps at
        /// most one of them checked.
        /// </summary>
        public static ControlData QCFiles   // Op on Files button
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Files" differs from "File(s)" by spelling only; the two must not be
                    // merged.
                    string name = "Files";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // BrowserData holds OpOnFiles and OpOnPages. ThumbnailsPage sets OpOnPages
                        // true and OpOnFiles false when a page thumbnail is chosen, and the
                        // DisplayFile setter sets OpOnPages false; this toggle's data is linked to
                        // neither flag.
                        string tipDescription = "Operations will be performed on every page in all selected files.";
                        // KeyTip "F" is used by no other control in this class.
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/EditFile_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "F",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData QCPages   // Op on Pages button
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Pages";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Selected pages of the current file, against every page of every selected
                        // file for QCFiles: with 3 files of 10 pages and pages 2 and 5 chosen in
                        // the current one, Pages acts on 2 pages and Files on 30.
                        string tipDescription = "Operations will be performed on selected pages in current file.";
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/EditPage_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "P",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// The ampersand is plain text here; in a WPF label only the underscore marks an access
        /// key.
        /// </summary>
        public static ControlData ConvertToBW   // convert to b&w image
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Convert to B&W";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Convert to B&W";
                        // Binarize means every pixel ends up black or white, one bit per pixel;
                        // the Same Color and Different Color toggles compare that bit depth.
                        string tipDescription = "Convert the selected files/pages to Black & White images (binarize).";
                        // ColorToGray_32.png is used for both icon sizes.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/ColorToGray_32.png", UriKind.Relative),
                            LargeImage = new Uri("Images/ColorToGray_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "G",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Resample split button. The main half uses the current X and Y DPI setting, and the
        /// drop-down offers the Resample300 and Resample200 presets.
        /// </summary>
        public static ControlData ResampleDPI      // resample dpi button
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Resample DPI";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // The current X and Y DPI are not held here. BrowserData's SaveResolution,
                        // 300 by default, is the dpi of scanned and converted pages, and
                        // RenderResolution, 96, is the dpi PDF pages are shown at.
                        string tipDescription = "Resample selected files/pages using current X and Y resolution (DPI) setting.";
                        string tipDescription2 = "Resample using common resolution presets.";
                        SplitButtonData data = new SplitButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Resample_32.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Resample_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "R",
                        };
                        data.DropDownButtonData.ToolTipTitle = tipTitle;
                        data.DropDownButtonData.ToolTipDescription = tipDescription2;
                        // Arrow KeyTip "P" differs from the main half's "R".
                        data.DropDownButtonData.KeyTip = "P";
                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Resample300      // presets
        {
            get
            {
                lock (_lockObject)
                {
                    // The DPI value appears only in the text. The handler must take the number
                    // from its own code, not parse it from this label.
                    string name = "Resample to 300dpi";
                    // Changing dpi scales the pixel size: a 200 dpi page 1700 pixels wide becomes
                    // 2550 at 300 dpi, since 1700 x 300 / 200 = 2550.
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/Resample300_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Resample200      // presets
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Resample to 200dpi";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = name;
                        // From 300 to 200 dpi each side shrinks to two thirds: a page 2550 pixels
                        // wide becomes 1700.
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/Resample200_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Split-button form of Scan New. Its main half uses KeyTip "N", while the standalone
        /// ScanNew uses "S", so the two can sit in different groups without clashing.
        /// </summary>
        public static ControlData Scan                // scan
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Scan" with label "Scan New", which is the key ScanNew uses; a string
                    // lookup for "Scan New" returns the plain button, not this split button.
                    string name = "Scan";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Scan New (Ctrl+N)";
                        string tipDescription = "Scan a new document.";
                        // The arrow half's description, set below, points at the scan option
                        // items.
                        string tipDescription2 = "Scan a new document options.";
                        // Only LargeImage is set, ScanNew_32.png; ScanNew also sets a small icon.
                        SplitButtonData data = new SplitButtonData
                        {
                            Label = "Scan New",
                            LargeImage = new Uri("Images/ScanNew_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "N",
                        };
                        // The drop-down half lists ScanSelectScanner, ScanMultiPage and
                        // ScanInsertPages.
                        data.DropDownButtonData.ToolTipTitle = tipTitle;
                        data.DropDownButtonData.ToolTipDescription = tipDescription2;
                        // Arrow KeyTip "O" differs from the main half's "N".
                        data.DropDownButtonData.KeyTip = "O";

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Menu item for choosing the source device. The label is also the key and the tooltip
        /// title.
        /// </summary>
        public static ControlData ScanSelectScanner     // select source device
        {
            get
            {
                lock (_lockObject)
                {
                    // Key, label and tooltip title are "Select Scanner"; the three scan menu items
                    // set no description and no KeyTip.
                    string name = "Select Scanner";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tipTitle,
                            SmallImage = new Uri("Images/ScanSelectScanner_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData ScanMultiPage     // scan to multipage
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Scan to Multi-Page File";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Whether pages go into one multi-page file or one file each is up to the
                        // scan code; this item only names the choice.
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tipTitle,
                            SmallImage = new Uri("Images/ScanMultiPage_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Inserts newly scanned pages into the current document; where they go is decided by the
        /// handler, not here.
        /// </summary>
        public static ControlData ScanInsertPages                // insert after
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Insert Scanned Pages";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        SplitMenuItemData data = new SplitMenuItemData
                        {
                            Label = tipTitle,
                            SmallImage = new Uri("Images/ScanInsertPages_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Detection buttons. Both select pages by a rule and carry no Command.
        /// </summary>
        public static ControlData DetectBlank         // auto-detect
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Blank Pages" is also the label; the property is DetectBlank.
                    string name = "Blank Pages";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Automatically detect blank pages in current file or folder.";
                        // FindBlank_32.png serves both icon sizes; KeyTip "B" is shared with
                        // several other buttons.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/FindBlank_32.png", UriKind.Relative),
                            LargeImage = new Uri("Images/FindBlank_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "B",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Reuses the highlight icons, like the search highlight and redact items.
        /// </summary>
        public static ControlData DetectAnno            // auto-detect
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Pages With Annotations";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Automatically detect pages that have annotations, highlights and other mark-ups.";
                        // KeyTip "A" also appears on AppMenuActivate and SearchAuto.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/PDF Highlight_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/PDF Highlight_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "A",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Per its tooltip, this resets the auto-select toggles below and clears the selection; the
        /// handler must do both.
        /// </summary>
        public static ControlData ClearSelection      // clear selection button
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Clear Selection";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // The auto-selection options include the Same and Different Resolution and
                        // Color toggles below; this data unchecks none of them by itself.
                        string tipDescription = "Uncheck all auto-selection options and deselect all files and pages.";
                        // The same images named Delete are used here, distinct from the
                        // DeleteBlack images used by the Delete button.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Delete_16x16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Delete_32x32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "T",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Auto-select toggles compare each file or page with the current image. Same and Different
        /// for a property are opposites, so checking both would select everything.
        /// </summary>
        public static ControlData SelectSameResolution             // auto-select
        {
            get
            {
                lock (_lockObject)
                {
                    // Key and label are "Same Resolution"; the four auto-select toggles set no
                    // image.
                    string name = "Same Resolution";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Example: with a 300 dpi current image, a 300 dpi page is selected and a
                        // 200 dpi page is not.
                        string tipDescription = "Select files/pages with the same resolution (DPI) as the current image.";
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "S",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData SelectDiffResolution            // auto-select
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Different Resolution";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Example: with a 300 dpi current image, a 200 dpi page is selected and a
                        // 300 dpi page is not.
                        string tipDescription = "Select files/pages with a different resolution (DPI) from the current image.";
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "D",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData SelectSameColor             // auto-select
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Same Color";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // "Color" here means bits per pixel, not hue.
                        string tipDescription = "Select files/pages with the same color setting (Bits Per Pixel) as the current image.";
                        // KeyTip "L" rather than "C", which Copy, Crop, Convert and Callout use.
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "L",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData SelectDiffColor            // auto-select
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Different Color";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Example: with a 24-bit current image, a 1-bit black-and-white page is
                        // selected here and not by Same Color.
                        string tipDescription = "Select files/pages with a different color setting (Bits Per Pixel) from the current image.";
                        ToggleButtonData data = new ToggleButtonData
                        {
                            Label = name,
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "K",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        #endregion

        #region Home Group Properties

        /// <summary>
        /// Moves the thumbnail window by one batch; the batch size comes from ThumbPerPage.
        /// </summary>
        public static ControlData MoveNext            //next button
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Next Group"; the property name MoveNext is not a key.
                    string name = "Next Group";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Ctrl+N is also named in both scan tooltips.
                        string tipTitle = "Next Group (Ctrl+N)";
                        // Example: with 50 thumbnails per batch, Next moves the view from
                        // thumbnails 1 to 50 to thumbnails 51 to 100.
                        string tipDescription = "Moves to the next batch of thumbnails in the current folder.";
                        // KeyTip "N" is also on Scan's main half, Lines and MouseNone.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            LargeImage = new Uri("Images/Right_Blue_32.png", UriKind.Relative),
                            SmallImage = new Uri("Images/Right_Blue_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "N",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData MoveBack          // back button
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Previous Group";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // The title says "Back One Group" while the label and key say "Previous
                        // Group"; the key is what other code looks up.
                        string tipTitle = "Back One Group (Ctrl+B)";
                        // Example: with 50 per batch, Back from thumbnails 51 to 100 returns to 1
                        // to 50; from the first batch there is nothing earlier.
                        string tipDescription = "Move back to the previous batch of thumbnails in the current folder.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            LargeImage = new Uri("Images/Left_Blue_32.png", UriKind.Relative),
                            SmallImage = new Uri("Images/Left_Blue_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "B",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Text box for the batch size. No Label is set, and the key "Thumbs/Page" contains a
        /// slash, which is valid only because it is a dictionary string.
        /// </summary>
        public static ControlData ThumbPerPage      // thumbnails per page
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Thumbs/Page";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // Title and key differ: the key says "Thumbs/Page", the tooltip
                        // "Thumbnails per Page".
                        string tipTitle = "Thumbnails per Page";
                        string tipDescription = "Sets the number of thumbnails to display at one time.";
                        // TextBoxData carries no value here; the entered number must be read and
                        // checked by the bound code.
                        TextBoxData data = new TextBoxData
                        {
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "P",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Refresh     // refresh folder
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Refresh";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // BrowserData.RefreshFolder sets the folder thumbnails' Path again and
                        // rebuilds FolderFiles from their items; this button's data has no Command
                        // linking it to that method.
                        string tipDescription = "Reload folder images and subfolders.";
                        // KeyTip "H" is shared with several buttons, among them Help and
                        // HolePunchRemove.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            LargeImage = new Uri("Images/Refresh_32.png", UriKind.Relative),
                            SmallImage = new Uri("Images/Refresh_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "H",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Icon-only buttons; the tooltip titles show the raw keys without spaces.
        /// </summary>
        public static ControlData AddToFavorites      // add to favorites button
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "AddToFavorites";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // The current folder is BrowserData.DisplayFolder; the favorites list is
                        // not stored in this class.
                        string tipDescription = "Add current folder to favorites.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/Add_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "V",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData RemoveFromFavorites      // remove from favorites button
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "RemoveFromFavorites";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Remove current folder from favorites.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/Remove_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "D",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Folder-history navigation. KeyTips "B" and "U" must differ from Add ("V") and Remove
        /// ("D") in the same group.
        /// </summary>
        public static ControlData BrowseBack      // browse back one folder in history
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "BrowseBack";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // History is BrowserData.FolderHistory with FolderHistoryIndex. Example:
                        // after showing A, B and C the index is 2; going back to B at index 1
                        // leaves the list alone, and then showing D drops C, giving A, B, D with
                        // index 2.
                        string tipDescription = "Go back to the previous folder in your history.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/Back_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "B",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData BrowseForward      // browse forward one folder in history
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "BrowseForward";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Forward has somewhere to go only while FolderHistoryIndex is below
                        // FolderHistory.Count - 1; showing any new folder removes that forward
                        // part of the list.
                        string tipDescription = "Go forward to the next folder in your history.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/Forward_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "U",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Page navigation uses the digit KeyTips 1 through 4 in first, back, next, last order, and
        /// zoom continues with 5 through 9, so each digit is used once across these controls.
        /// </summary>
        public static ControlData PageBack   // previous page (in group view)
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Previous Page" with title "Display Previous Page"; no Label is set, so
                    // the button shows as an icon.
                    string name = "Previous Page";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Display Previous Page";
                        // At BrowserData.PageNumber 0 there is no earlier page. RefreshFile keeps
                        // PageNumber between 0 and the page count minus one, and at 0 when the
                        // file has no pages.
                        string tipDescription = "Move back to the previous page in the current document.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/PageBack_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "2"
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData PageNext   // next page
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Next Page";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Display Next Page";
                        // Pages count from zero in BrowserData, so on a 12-page file the last page
                        // Next can reach is PageNumber 11.
                        string tipDescription = "Move to the next page in the current document.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/PageNext_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "3"
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData PageFirst   // first page (in group view)
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "First Page";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Display First Page";
                        // The first page is PageNumber 0; setting it reads that page's text for a
                        // PDF and makes ImageViewer reload through PropertyChanged.
                        string tipDescription = "Move to the first page in the current document.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/PageFirst_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "1"
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData PageLast   // last page
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Last Page";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Display Last Page";
                        // For a file of n pages the last one is PageNumber n - 1: page 7 of 7 is
                        // index 6.
                        string tipDescription = "Move to the last page in the current document.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/PageLast_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "4"
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Page-number box: the tooltip asks for a valid page, so range checking, from 1 to the
        /// page count, belongs to the bound handler.
        /// </summary>
        public static ControlData PageNumber      // jump to page # (in group view)
        {
            get
            {
                lock (_lockObject)
                {
                    // Key and label "Page"; the property shares its name with
                    // BrowserData.PageNumber but is only the box's data.
                    string name = "Page";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Jump to Page Number";
                        // Users type 1-based numbers, while BrowserData.PageNumber is zero-based
                        // and its setter passes value + 1 to PdfText: typing 5 means PageNumber 4.
                        string tipDescription = "Enter a valid page number to display that page.";
                        TextBoxData data = new TextBoxData
                        {
                            Label = name,
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "G",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        #endregion

        #region View Group Properties

        /// <summary>
        /// Zoom buttons: icon-only, with digit KeyTips 5 through 9 continuing after the page
        /// buttons.
        /// </summary>
        public static ControlData ZoomOut        //zoom out
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Zoom Out";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // ImageViewer.ZoomOut divides its scale by 1.25, so from 1.0 one press
                        // gives 0.8 and two give 0.64.
                        string tipDescription = "Zoom Out on the currently displayed page.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/ZoomOut_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "6",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData ZoomIn      // zoom in
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Zoom In";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // ImageViewer.ZoomIn multiplies its scale by 1.25: 1.0, then 1.25, then
                        // 1.5625; one ZoomIn after one ZoomOut returns to 1.0.
                        string tipDescription = "Zoom In on the currently displayed page.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/ZoomIn_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "5",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData ZoomFit      // zoom fit
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Zoom Fit" with title "Fit to Window"; no Label is set, so the words
                    // show only in the tooltip.
                    string name = "Zoom Fit";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Fit to Window";
                        string tipDescription = "Adjust zoom to fit whole page in window.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/ZoomFit_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "7",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData ZoomWidth      // zoom width
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Zoom Width";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Fit to Width";
                        // Fit to width: a page 2550 pixels wide in an 850-pixel pane is shown at a
                        // scale of one third.
                        string tipDescription = "Adjust zoom to fit page width to window.";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/ZoomWidth_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "8",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// "Full" means 100 percent, the image at actual size.
        /// </summary>
        public static ControlData ZoomFull     // 100% zoom
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Zoom Full";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = "Actual Size";
                        // Actual size is a scale of 1.0; ImageViewer renders PDF pages at
                        // BrowserData.RenderResolution, 96 dpi by default, so what 1.0 shows for a
                        // PDF depends on that setting.
                        string tipDescription = "Show the full size image (no zoom).";
                        ButtonData data = new ButtonData
                        {
                            SmallImage = new Uri("Images/ZoomFull_16.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "9",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        #endregion

        #region Page Group Properties

        /// <summary>
        /// Bound to ApplicationCommands.Save, whose built-in gesture is Ctrl+S.
        /// </summary>
        public static ControlData Save       // save button
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Save";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // BrowserData.FileChanged marks unsaved edits: ThumbnailsPage sets it
                        // after pages are reordered by drag, and RefreshFile clears it by
                        // re-reading the file.
                        string tipDescription = "Save changes to current file.";
                        // Save_32.png is used for both icon sizes.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/Save_32.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Save_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            Command = ApplicationCommands.Save,
                            KeyTip = "S",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Burn binds ApplicationCommands.Save as well, so it routes to the same handlers as the
        /// Save button. Any difference in behavior must come from the handler.
        /// </summary>
        public static ControlData Burn       // burn annotations 
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Burn";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // BrowserData also has an AutoBurnAnnotations flag; this data is not
                        // linked to it.
                        string tipDescription = "Burn annotations into image, making them permanent.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/burn_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/burn_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            Command = ApplicationCommands.Save,
                            KeyTip = "B",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        #endregion

        #region Annotations Properties

        /// <summary>
        /// Annotation buttons build image paths from the key, for example "Callout" gives
        /// "Images/Callout_16.png" and "Images/Callout_32.png". Renaming a key therefore requires
        /// renaming its image files.
        /// </summary>
        public static ControlData Callout
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Callout";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // The article is fixed per getter: "a" here, "an" for Ellipse and the
                        // image types.
                        string tipDescription = "Create a " + name + " annotation.";
                        // KeyTip "C" is shared with Copy, Crop and Convert.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "C",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Ellipse
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Ellipse";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // The article "an" is written into this getter; a key starting with a
                        // consonant sound takes "a", as Callout's does.
                        string tipDescription = "Create an " + name + " annotation.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "E",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData EmbeddedImage
        {
            get
            {
                lock (_lockObject)
                {
                    // The key contains a space, so the image file is "Images/Embedded
                    // Image_16.png" with the space included.
                    string name = "Embedded Image";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Built from the key, the tooltip reads "Create an Embedded Image
                        // annotation."
                        string tipDescription = "Create an " + name + " annotation.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "I",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Freehand
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Freehand";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Create a " + name + " annotation.";
                        // Icon files are Freehand_16.png and Freehand_32.png, taken from the key.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "H",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData HotSpot
        {
            get
            {
                lock (_lockObject)
                {
                    // "Hot Spot" and "Freehand" share KeyTip "H" with PDF Highlight, so at most
                    // one of them should appear in a given group.
                    string name = "Hot Spot";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // The tooltip reads "Create a Hot Spot annotation.", and the image paths
                        // keep the space: Images/Hot Spot_16.png.
                        string tipDescription = "Create a " + name + " annotation.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "H",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData HotSpotFreehand
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Hot Spot Freehand";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Built from the key, the tooltip reads "Create a Hot Spot Freehand
                        // annotation.", and the icons are Images/Hot Spot Freehand_16.png and
                        // _32.png.
                        string tipDescription = "Create a " + name + " annotation.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "O",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Line
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "Line" and the next getter's "Lines" differ by one letter and are
                    // separate entries with separate image files.
                    string name = "Line";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Create a " + name + " annotation.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "L",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Lines
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Lines";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Create a " + name + " annotation.";
                        // KeyTip "N" on Lines, "L" on Line.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "N",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Polygon
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Polygon";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Create a " + name + " annotation.";
                        // KeyTip "G" is also on PageNumber and ConvertToBW.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "G",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData Rectangle
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Rectangle";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Create a " + name + " annotation.";
                        // KeyTip "R", as RotateRight and SearchRegEx have.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "R",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData ReferencedImage
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Referenced Image";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // Referenced and Embedded Image differ here only in key, text and KeyTip,
                        // "M" here and "I" there; how each keeps its image is not set in this
                        // data.
                        string tipDescription = "Create a " + name + " annotation.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "M",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData RubberStamp
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "Rubber Stamp";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Create a " + name + " annotation.";
                        // KeyTip "U" is also BrowseForward's.
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "U",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData AnnotationText
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "AnnoText" avoids the search key "Text". The images are named directly,
                    // since the key-based path would be "Images/AnnoText_16.png".
                    string name = "AnnoText";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        // The tooltip reads "Create a AnnoText annotation.", because it is built
                        // from the key, not the label.
                        string tipDescription = "Create a " + name + " annotation.";
                        ButtonData data = new ButtonData
                        {
                            Label = "Text",
                            SmallImage = new Uri("Images/Text_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/Text_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "T",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData PDFLine
        {
            get
            {
                lock (_lockObject)
                {
                    // The space in "PDF Line" carries into the image paths, Images/PDF Line_16.png
                    // and _32.png, and into the tooltip.
                    string name = "PDF Line";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Create a " + name + " annotation.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "J",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData PDFMarkup
        {
            get
            {
                lock (_lockObject)
                {
                    // Key "PDF Highlight" is also the image-name stem. The same files are named
                    // literally by SearchHighlight, the search menu items and DetectAnno, so
                    // renaming them affects all of those.
                    string name = "PDF Highlight";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tipTitle = name;
                        string tipDescription = "Create a " + name + " annotation.";
                        ButtonData data = new ButtonData
                        {
                            Label = name,
                            SmallImage = new Uri("Images/" + name + "_16.png", UriKind.Relative),
                            LargeImage = new Uri("Images/" + name + "_32.png", UriKind.Relative),
                            ToolTipTitle = tipTitle,
                            ToolTipDescription = tipDescription,
                            KeyTip = "H",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        /// <summary>
        /// Mouse-mode radio buttons. Each sets GroupName to its own key, so the four belong to four
        /// different groups, and the ribbon does not uncheck the others when one is chosen.
        /// </summary>
        public static ControlData MouseNone
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "MouseNone";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        // tip is the visible text "None", while the key and GroupName are
                        // "MouseNone".
                        string tip = "None";
                        string tipDescription = "Default. Use to select and edit annotations.";
                        // RadioButtonData with a unique GroupName: keeping only one mode active
                        // must be done by the code that handles the mode.
                        RadioButtonData data = new RadioButtonData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/Pointer_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                            ToolTipDescription = tipDescription,
                            GroupName = name,
                            KeyTip = "N",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData MouseZoom
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "MouseZoom";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = "Zoom";
                        // Per this text, dragging zooms into a region and a right-click zooms out;
                        // the data holds neither action.
                        string tipDescription = "Automatically zoom in to selected region. Right-click zooms out.";
                        RadioButtonData data = new RadioButtonData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/Zoom_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                            ToolTipDescription = tipDescription,
                            GroupName = name,
                            KeyTip = "Z",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData MouseSelect
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "MouseSelect";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = "Select";
                        string tipDescription = "Click and drag selects a sub-region of the displayed image.";
                        RadioButtonData data = new RadioButtonData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/Select_16.png", UriKind.Relative),
                            ToolTipTitle = tip,
                            ToolTipDescription = tipDescription,
                            GroupName = name,
                            KeyTip = "L",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        public static ControlData MousePan
        {
            get
            {
                lock (_lockObject)
                {
                    string name = "MousePan";
                    if (!_dataCollection.ContainsKey(name))
                    {
                        string tip = "Pan";
                        string tipDescription = "Click and drag scrolls the image.";
                        // The pan icon file carries a "BW" suffix unlike the other mouse-mode
                        // icons.
                        RadioButtonData data = new RadioButtonData
                        {
                            Label = tip,
                            SmallImage = new Uri("Images/Pan_16BW.png", UriKind.Relative),
                            ToolTipTitle = tip,
                            ToolTipDescription = tipDescription,
                            GroupName = name,
                            KeyTip = "K",
                        };

                        _dataCollection[name] = data;
                    }
                    return _dataCollection[name];
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// No-op handler with no caller in this class. It does nothing when invoked.
        /// </summary>
        private static void DefaultExecuted()
        {

        }

        /// <summary>
        /// Always reports executable. A control using it is never disabled by command state.
        /// </summary>
        private static bool DefaultCanExecute()
        {
            // DefaultCanExecute takes no parameter and returns bool, so it fits Func<bool>, the
            // type of RelayCommand's optional CanExecute.
            return true;
        }

        #endregion

    }
}
