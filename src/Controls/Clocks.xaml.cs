/*
 * Shows and manages the list of items of one kind: alarms, countdowns, stopwatches, desktop
 * stickers, reminders or world clocks, as chosen by the TimerType property. The shared App
 * collections (App.AlarmClocks, App.CountdownClocks and the rest) hold the items and their order,
 * and ContentList only displays them. Nearly every action changes a collection first and then
 * rebuilds the list through the matching lower-case xxxAddNew method, which clears ContentList and
 * re-adds each item with its Copy handler attached. Items ask to be deleted through a routed event
 * that the constructor routes to per-type handlers; these remove the item by name, refresh the
 * list and save through ClocksIO. Search fills ContentList with a filtered subset while the
 * collections stay whole, and reports are built as plain text and passed to NotepadHelper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Cute_Timer.SetupWins;
using Cute_Timer.Code;
using System.Text;

namespace Cute_Timer.Controls
{
    public partial class Clocks : UserControl
    {
        /// <summary>
        /// Registers one handler per item type for that type's TimerDeletedEvent. A delete request
        /// raised inside an item shown in ContentList therefore reaches this control as a routed
        /// event, with the item's name in DeleteClocksEventArgs.ClockName. AddHandler is used
        /// because the child items raise the event, not this control.
        /// </summary>
        public Clocks()
        {
                                    
            // InitializeComponent creates the named parts that every handler below uses
            // (ContentList, btNew, btStartAll, strTitle, txtSearch), so it has to run before the
            // handlers are registered or any click arrives.
            InitializeComponent();

            // Each registration pairs one item type's event with the handler for that type's
            // collection. An item type with no registration here would have its delete request
            // ignored by this control.
            AddHandler(AlarmClockItem.TimerDeletedEvent, new
                    EventHandler<DeleteClocksEventArgs>(AlarmDeleteFromMenu_Click));            
            AddHandler(CountdownClockItem.TimerDeletedEvent, new
                    EventHandler<DeleteClocksEventArgs>(CountdownDeleteFromMenu_Click));
            AddHandler(StopwatchItem.TimerDeletedEvent, new
                    EventHandler<DeleteClocksEventArgs>(StopwatchDeleteFromMenu_Click));
            AddHandler(StickerItem.TimerDeletedEvent, new
                    EventHandler<DeleteClocksEventArgs>(StickerDeleteFromMenu_Click));
            AddHandler(ReminderItem.TimerDeletedEvent, new
                    EventHandler<DeleteClocksEventArgs>(ReminderDeleteFromMenu_Click));
            AddHandler(ClockItem.TimerDeletedEvent, new
                EventHandler<DeleteClocksEventArgs>(ClockDeleteFromMenu_Click));

        }

        #region Clock buttons -- new, delete, copy, up, down, edit, start all, save

        /// <summary>
        /// Picks the add flow for the current TimerType. Each XxxAddNew opens a setup window and
        /// returns at once, and the list is refreshed later, when that window reports that it
        /// saved. With TimerType still at its default ClockType.Non, no case matches and the click
        /// does nothing.
        /// </summary>
        private void btNew_Click(object sender, RoutedEventArgs e)
        {
            switch (TimerType)
            {
                case ClockType.Alarm:
                    AlarmClockAddNew();
                    break;
                case ClockType.CountdownTimer:
                    CountdownAddNew();
                    break;
                case ClockType.Stopwatch:
                    StopwatchAddNew();
                    break;
                case ClockType.Sticker:
                    StickerAddNew();
                    break;
                case ClockType.Reminder:
                    ReminderAddNew();
                    break;
                case ClockType.Clock:
                    ClockAddNew();
                    break;
            }
        }

        /// <summary>
        /// Removes the selected item from both its App collection and ContentList. With no
        /// selection (SelectedIndex -1) nothing happens. Each cast assumes the list holds items of
        /// the type that TimerType names, which is true as long as the list is filled only by the
        /// rebuild and search methods for that same type.
        /// </summary>
        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            if (ContentList.SelectedIndex != -1)
            {
                switch (TimerType)
                {
                    case ClockType.Alarm:
                        {
                            // The item is read from the selection before anything changes, because
                            // removing it from ContentList later clears the selection.
                            AlarmClockItem item = (AlarmClockItem)ContentList.SelectedItem;
                            // CloseFloatWin and DisableTimer are set on the item object itself.
                            // Taking it out of App.AlarmClocks only drops the collection's
                            // reference and does nothing to the item's window or timer.
                            item.CloseFloatWin = true;
                            item.DisableTimer = true;
                            App.AlarmClocks.Remove(item);                            
                            break;
                        }
                    case ClockType.CountdownTimer:
                        {
                            // Countdowns are stopped the same way as alarms, with both flags set
                            // before the item leaves App.CountdownClocks.
                            CountdownClockItem item = (CountdownClockItem)ContentList.SelectedItem;
                            item.CloseFloatWin = true;
                            item.DisableTimer = true;
                            App.CountdownClocks.Remove(item);                           
                            break;
                        }
                    case ClockType.Stopwatch:
                        {
                            // A stopwatch has its window flag set and is stopped by simulating a
                            // click on its own stop button, not through a DisableTimer flag.
                            StopwatchItem item = (StopwatchItem)ContentList.SelectedItem;
                            item.CloseFloatWin = true;
                            // Stops the stopwatch's timer, so the removed stopwatch no longer ticks.
                            item.btStop.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                            App.Stopwatches.Remove(item);                           
                            break;
                        }
                    case ClockType.Sticker:
                        {
                            // A sticker has no timer to stop. Its content lives in a separate
                            // rich-text file named by FileName, so that file is removed as well as
                            // the list entry.
                            StickerItem item = (StickerItem)ContentList.SelectedItem;
                            item.CloseFloatWin = true;
                            App.Stickers.Remove(item);
                            // FileName is read from the object after it has left App.Stickers; the
                            // local variable still holds the sticker.
                            RichTextBoxIO.DeleteFile(item.FileName);
                            break;
                        }
                    case ClockType.Reminder:
                        {
                            // A reminder is halted by setting its reminderStatus to
                            // ReminderStatus.Stop, not through DisableTimer.
                            ReminderItem item = (ReminderItem)ContentList.SelectedItem;
                            item.CloseFloatWin = true;
                            item.reminderStatus = ReminderStatus.Stop;
                            App.Reminders.Remove(item);                            
                            break;
                        }
                    case ClockType.Clock:
                        {
                            // World clocks close their window and are stopped through their own
                            // stop button, like stopwatches.
                            ClockItem item = (ClockItem)ContentList.SelectedItem;
                            item.CloseFloatWin = true;
                            // Stops the clock's timer, so the removed clock no longer ticks.
                            item.btStop.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                            App.Clocks.Remove(item);
                            break;
                        }                    
                }
                // The list entry is removed last, after the collection update. This removal clears
                // the selection, so SelectedItem must not be read after this point.
                ContentList.Items.Remove(ContentList.SelectedItem);
            }
        }

        /// <summary>
        /// Handles an alarm's own delete request. The alarm is found by _name, which copies keep
        /// apart by adding a timestamp. If several alarms share the name, only the first in
        /// collection order is removed; if none match, nothing is removed but the list is still
        /// refreshed and saved.
        /// </summary>
        private void AlarmDeleteFromMenu_Click(object sender, DeleteClocksEventArgs e)
        {            
            // A linear scan over App.AlarmClocks compares each _name with the name carried by the
            // event.
            foreach (AlarmClockItem item in App.AlarmClocks)
            {
                if (item._name == e.ClockName)
                {
                    item.CloseFloatWin = true;
                    item.DisableTimer = true;
                    // The loop ends right after Remove, so enumeration never continues over the
                    // changed collection.
                    App.AlarmClocks.Remove(item);
                    break;
                }
            }

            // alarmAddNew does nothing on an empty collection, so removing the last alarm has to
            // clear ContentList here, or the deleted alarm would stay visible.
            if (App.AlarmClocks.Count == 0)
            {
                ContentList.Items.Clear();
            }

            else
            {
                // Otherwise the list is rebuilt from App.AlarmClocks, which also drops any search
                // filter that was showing.
                alarmAddNew();
            }
            // Saving comes last, so the stored clocks match the collection after the removal.
            ClocksIO.SaveClocks();
        }

        /// <summary>
        /// Same flow as the alarm handler, on App.CountdownClocks: the first countdown whose _name
        /// matches has its window closed and timer disabled, is removed, and then the list is
        /// cleared or rebuilt and all clocks are saved.
        /// </summary>
        private void CountdownDeleteFromMenu_Click(object sender, DeleteClocksEventArgs e)
        {            
            foreach (CountdownClockItem item in App.CountdownClocks)
            {
                if (item._name == e.ClockName)
                {
                    item.CloseFloatWin = true;
                    item.DisableTimer = true;
                    App.CountdownClocks.Remove(item);
                    break;
                }
            }

            // The explicit clear is needed because countdownAddNew leaves the list untouched when
            // App.CountdownClocks is empty.
            if (App.CountdownClocks.Count == 0)
            {
                ContentList.Items.Clear();
            }

            else
            {
                countdownAddNew();
            }
            ClocksIO.SaveClocks();
        }

        /// <summary>
        /// Same flow for stopwatches, except that the matched item is only removed from
        /// App.Stopwatches; no flag on it is set in this handler.
        /// </summary>
        private void StopwatchDeleteFromMenu_Click(object sender, DeleteClocksEventArgs e)
        {           
            foreach (StopwatchItem item in App.Stopwatches)
            {
                if (item._name == e.ClockName)
                {
                    App.Stopwatches.Remove(item);
                    break;
                }
            }

            // Removing the last stopwatch empties the list here, since stopwatchAddNew skips an
            // empty collection.
            if (App.Stopwatches.Count == 0)
            {
                ContentList.Items.Clear();
            }

            else
            {
                stopwatchAddNew();
            }
            ClocksIO.SaveClocks();
        }

        /// <summary>
        /// Stickers are matched on _Name, not _name. The removed sticker's rich-text file is
        /// deleted through RichTextBoxIO before the list is cleared or rebuilt and the clocks are
        /// saved.
        /// </summary>
        private void StickerDeleteFromMenu_Click(object sender, DeleteClocksEventArgs e)
        {            
            foreach (StickerItem item in App.Stickers)
            {
                if (item._Name == e.ClockName)
                {
                    App.Stickers.Remove(item);
                    // item still refers to the removed sticker, so its FileName is available after
                    // Remove.
                    RichTextBoxIO.DeleteFile(item.FileName);
                    break;
                }
            }

            // stickerAddNew does nothing on an empty collection, so the last sticker's entry is
            // cleared here.
            if (App.Stickers.Count == 0)
            {
                ContentList.Items.Clear();
            }

            else
            {
                stickerAddNew();
            }
            ClocksIO.SaveClocks();
        }

        /// <summary>
        /// A matched reminder is set to ReminderStatus.Stop before it is removed; refreshing and
        /// saving follow the alarm handler.
        /// </summary>
        private void ReminderDeleteFromMenu_Click(object sender, DeleteClocksEventArgs e)
        {            
            foreach (ReminderItem item in App.Reminders)
            {
                if (item._name == e.ClockName)
                {
                    // Stopping comes before Remove, while the item is still part of App.Reminders.
                    item.reminderStatus = ReminderStatus.Stop;
                    App.Reminders.Remove(item);
                    break;
                }
            }

            if (App.Reminders.Count == 0)
            {
                ContentList.Items.Clear();
            }

            else
            {
                reminderAddNew();
            }
            ClocksIO.SaveClocks();
        }

        /// <summary>
        /// World clocks are matched on _name and removed without setting any flag; refreshing and
        /// saving follow the alarm handler.
        /// </summary>
        private void ClockDeleteFromMenu_Click(object sender, DeleteClocksEventArgs e)
        {
            foreach (ClockItem item in App.Clocks)
            {
                if (item._name == e.ClockName)
                {
                    App.Clocks.Remove(item);
                    break;
                }
            }

            // As in every delete handler, an empty collection needs an explicit clear, because
            // clockAddNew leaves the list untouched when App.Clocks is empty.
            if (App.Clocks.Count == 0)
            {
                ContentList.Items.Clear();
            }

            else
            {
                clockAddNew();
            }
            ClocksIO.SaveClocks();
        }

        /// <summary>
        /// Toggles every item currently shown in ContentList, not the whole collection, so after a
        /// search only the matching items are affected. On an empty list nothing happens and the
        /// label stays as it is.
        /// </summary>
        private void btStartAll_Click(object sender, RoutedEventArgs e)
        {
            if (ContentList.Items.Count != 0)
            {
                // Start all
                if ((string)btStartAll.Content == Application.Current.Resources["strTimerStartAll"].ToString())
                {
                    // The label switches between the localized Start All and Stop All strings from
                    // application resources and only tracks this button's own clicks. If the
                    // content matches neither string, the label is left alone but the items below
                    // are still toggled.
                    btStartAll.Content = Application.Current.Resources["strTimerStopAll"].ToString();
                }

                // Stop all
                else if ((string)btStartAll.Content == Application.Current.Resources["strTimerStopAll"].ToString())
                {
                    btStartAll.Content = Application.Current.Resources["strTimerStartAll"].ToString();
                }

                // Each item's btStartPause_Click is called directly with this click's sender and
                // arguments, so each item reacts on its own to its current state; nothing here
                // forces all items into one state. Stickers, reminders and world clocks have no
                // case, and OnClockTypeChanged hides the button for those types.
                switch (TimerType)
                {
                    case ClockType.Alarm:
                        {
                            // The loop runs over ContentList.Items, and the cast requires every
                            // shown item to be an AlarmClockItem, as the rebuild and search
                            // methods guarantee for this type.
                            foreach (AlarmClockItem item in ContentList.Items)
                            {
                                item.btStartPause_Click(sender, e);
                            }
                            break;
                        }
                    case ClockType.CountdownTimer:
                        {
                            foreach (CountdownClockItem item in ContentList.Items)
                            {
                                item.btStartPause_Click(sender, e);
                            }
                            break;
                        }
                    case ClockType.Stopwatch:
                        {
                            foreach (StopwatchItem item in ContentList.Items)
                            {
                                item.btStartPause_Click(sender, e);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Duplicates the selected item as a new item of the same type with the same settings, adds
        /// it to the end of the App collection and rebuilds the list. The rebuild and search
        /// methods wire every item's TimerCopy event to this method, so an item's own Copy command
        /// also arrives here and acts on whatever ContentList has selected. Nothing happens without
        /// a selection.
        /// </summary>
        private void btCopy_Click(object sender, RoutedEventArgs e)
        {
            if (ContentList.SelectedIndex != -1)
            {
                switch (TimerType)
                {
                    case ClockType.Alarm:
                        {
                            // The source is read from the selection. The copy is a new object
                            // whose values are assigned one by one in the initializer.
                            AlarmClockItem itm = (AlarmClockItem)ContentList.SelectedItem;
                            // The copy's _name is the source _name plus the current time in
                            // yyMMddHHmmss form, twelve digits, so it differs from the source; two
                            // copies of one alarm made within the same second get the same name.
                            // CloseFloatWin starts true, while window position, size, opacity and
                            // stay-on-top are carried over.
                            AlarmClockItem AlarmClockcopyItem = new AlarmClockItem()
                            {
                                _name = itm._name + System.DateTime.Now.ToString("yyMMddHHmmss"),
                                ClockName = itm.ClockName,
                                dAlarm = itm.dAlarm,
                                AlarmSoundFromHardDrive = itm.AlarmSoundFromHardDrive,
                                AlarmSoundFile = itm.AlarmSoundFile,
                                PanelColor = itm.PanelColor,                            
                                FontColor = itm.FontColor,
                                Fontfamily = itm.Fontfamily,                              
                                SelectStyle = itm.SelectStyle,
                                CloseFloatWin = true,
                                FloatWinLeft = itm.FloatWinLeft,
                                FloatWinTop = itm.FloatWinTop,
                                FloatWinWidth = itm.FloatWinWidth,
                                FloatWinHeight = itm.FloatWinHeight,                            
                                FloatWinOpacity = itm.FloatWinOpacity,
                                FloatWinStayOnTop = itm.FloatWinStayOnTop
                            };

                            AlarmClockcopyItem.Margin = new Thickness(2);
                            // The copy goes to the end of App.AlarmClocks, so after alarmAddNew it
                            // appears last in the list and any search filter is gone.
                            App.AlarmClocks.Add(AlarmClockcopyItem);

                            alarmAddNew();
                            break;
                        }
                    case ClockType.CountdownTimer:
                        {
                            CountdownClockItem itm = (CountdownClockItem)ContentList.SelectedItem;
                            // Countdown copies get a fourteen-digit yyyyMMddHHmmss suffix. They
                            // carry both the current Hours, Minutes and Seconds and the
                            // SavedHours, SavedMinutes and SavedSeconds values, plus OnZero, so
                            // the copy's time fields and its on-zero setting match the source.
                            CountdownClockItem CountdownCopyItem = new CountdownClockItem()
                            {
                                _name = itm._name + System.DateTime.Now.ToString("yyyyMMddHHmmss"),
                                ClockName = itm.ClockName,
                                Hours = itm.Hours,
                                Minutes = itm.Minutes,
                                Seconds = itm.Seconds,                        
                                AlarmSoundFromHardDrive = itm.AlarmSoundFromHardDrive,
                                AlarmSoundFile = itm.AlarmSoundFile,
                                PanelColor = itm.PanelColor,                              
                                FontColor = itm.FontColor,
                                Fontfamily = itm.Fontfamily,                              
                                SelectStyle = itm.SelectStyle,
                                CloseFloatWin = true,
                                FloatWinLeft = itm.FloatWinLeft,
                                FloatWinTop = itm.FloatWinTop,
                                FloatWinWidth = itm.FloatWinWidth,
                                FloatWinHeight = itm.FloatWinHeight,
                                OnZero = itm.OnZero,                              
                                FloatWinOpacity = itm.FloatWinOpacity,
                                FloatWinStayOnTop = itm.FloatWinStayOnTop,

                                SavedHours=itm.SavedHours,
                                SavedMinutes=itm.SavedMinutes,
                                SavedSeconds=itm.SavedSeconds
                            };

                            CountdownCopyItem.Margin = new Thickness(2);
                            // The copy joins the end of App.CountdownClocks, and countdownAddNew
                            // shows it.
                            App.CountdownClocks.Add(CountdownCopyItem);
                            countdownAddNew();
                            break;
                        }
                    case ClockType.Stopwatch:
                        {
                            StopwatchItem itm = (StopwatchItem)ContentList.SelectedItem;
                            // Stopwatch copies are named by the timestamp alone, without the
                            // source _name. The start values and SavedStopwatch are carried over
                            // along with the look and window settings.
                            StopwatchItem StopwatchCopyItem = new StopwatchItem()
                            {
                                _name = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
                                ClockName = itm.ClockName,                            
                                StartHours = itm.StartHours,
                                StartMinutes = itm.StartMinutes,
                                StartSeconds = itm.StartSeconds,
                                PanelColor = itm.PanelColor,
                                FontColor = itm.FontColor,
                                Fontfamily = itm.Fontfamily,
                                SelectStyle = itm.SelectStyle,
                                CloseFloatWin = true,
                                FloatWinLeft = itm.FloatWinLeft,
                                FloatWinTop = itm.FloatWinTop,
                                FloatWinWidth = itm.FloatWinWidth,
                                FloatWinHeight = itm.FloatWinHeight,                            
                                FloatWinOpacity = itm.FloatWinOpacity,
                                FloatWinStayOnTop = itm.FloatWinStayOnTop,
                                SavedStopwatch=itm.SavedStopwatch
                };

                            StopwatchCopyItem.Margin = new Thickness(2);
                            // The copy joins the end of App.Stopwatches, and stopwatchAddNew shows
                            // it.
                            App.Stopwatches.Add(StopwatchCopyItem);
                            stopwatchAddNew();
                            break;
                        }
                    case ClockType.Sticker:
                        {
                            // The source sticker is read first, and its content file is copied
                            // before the new item is built, so the copy's FileName already points
                            // at its own file.
                            StickerItem itm = (StickerItem)ContentList.SelectedItem;
                            // The copy gets its own rich-text file, so deleting or editing one
                            // sticker leaves the other's content in place.
                            string copyFileName = System.DateTime.Now.ToString("yyMMddHHmmssfffffff");
                            // Content files live in a DATA folder under the program's base
                            // directory, named FileName plus .xaml. copyFileName adds seven
                            // fractional-second digits to yyMMddHHmmss, nineteen digits in all, so
                            // two quick copies still get different file names.
                            string dataFolder = AppDomain.CurrentDomain.BaseDirectory + @"DATA\";
                            // If the source has no file yet, nothing is copied and the new sticker
                            // starts with a FileName that has no file behind it. File.Copy called
                            // without an overwrite argument never replaces an existing file.
                            if (System.IO.File.Exists(dataFolder + itm.FileName + ".xaml"))
                            {
                                System.IO.File.Copy(dataFolder + itm.FileName + ".xaml", dataFolder + copyFileName + ".xaml");
                            }
                            // The sticker's _Name is built from itm.Name plus a fourteen-digit
                            // timestamp. DisplayText, background, style, type and window geometry
                            // come from the source.
                            StickerItem StickerCopyItem = new StickerItem()
                            {
                                _Name = itm.Name + System.DateTime.Now.ToString("yyyyMMddHHmmss"),
                                DisplayText = itm.DisplayText,                            
                                FileName = copyFileName,
                                                                       
                                BackgroundColor = itm.BackgroundColor,                           
                                StyleName = itm.StyleName,                                
                                SelectType = itm.SelectType,
                                CloseFloatWin = true,
                                FloatWinLeft = itm.FloatWinLeft,
                                FloatWinTop = itm.FloatWinTop,
                                FloatWinWidth = itm.FloatWinWidth,
                                FloatWinHeight = itm.FloatWinHeight,                              
                                FloatWinOpacity = itm.FloatWinOpacity,
                                FloatWinStayOnTop = itm.FloatWinStayOnTop
                            };

                            StickerCopyItem.Margin = new Thickness(2);
                            // The copy joins the end of App.Stickers, and stickerAddNew shows it.
                            App.Stickers.Add(StickerCopyItem);                           
                            stickerAddNew();
                            break;
                        }
                    case ClockType.Reminder:
                        {
                            // The selected reminder is the source for every field below.
                            ReminderItem itm = (ReminderItem)ContentList.SelectedItem;
                            // A reminder copy carries its whole schedule: the run type and every
                            // per-type setting, the start-after rule, before and after reminders,
                            // messages, sound, actions and remaining-time fields. WeeklyWeekDays
                            // and Apps go into new lists, so later changes to one reminder's lists
                            // leave the other's alone. Unlike the other types, CloseFloatWin and
                            // reminderStatus are taken from the source, so the copy starts in the
                            // same window and run state.
                            ReminderItem ReminderCopyItem = new ReminderItem()
                            {
                                _name = itm._name + System.DateTime.Now.ToString("yyyyMMddHHmmss"),
                                ClockName = itm.ClockName,
                                TimeFormat = itm.TimeFormat,
                                ShowIDName = itm.ShowIDName,
                                ShowTimeCaption = itm.ShowTimeCaption,
                                StopCountingOnZero = itm.StopCountingOnZero,
                                Years = itm.Years,
                                Months = itm.Months,                                                                
                                Days = itm.Days,
                                Hours = itm.Hours,
                                Minutes = itm.Minutes,
                                Seconds = itm.Seconds,
                                
                                ShowMessage = itm.ShowMessage,
                                EnableSound = itm.EnableSound,
                                EnableActions = itm.EnableActions,
                                reminderRunType = itm.reminderRunType,
                                OnceRunAtTime = itm.OnceRunAtTime,
                                OnceRunOnDate = itm.OnceRunOnDate,
                                MinutelyEveryMinutes = itm.MinutelyEveryMinutes,                              
                                HourlyEveryHour = itm.HourlyEveryHour,
                                HourlyEveryMinute = itm.HourlyEveryMinute,
                                HourlyEverySecond = itm.HourlyEverySecond,
                                DailyEveryDays = itm.DailyEveryDays,
                                DailyAtTime = itm.DailyAtTime,
                                WeeklyEveryWeeks = itm.WeeklyEveryWeeks,
                                WeeklyAtTime = itm.WeeklyAtTime,
                                WeeklyWeekDays = new List<string>(itm.WeeklyWeekDays),
                                MonthlyEveryMonths = itm.MonthlyEveryMonths,
                                MonthlyAtTime = itm.MonthlyAtTime,
                                OnDateOfMonth = itm.OnDateOfMonth,
                                MonthlyDateType = itm.MonthlyDateType,
                                YearlyEveryYears = itm.YearlyEveryYears,
                                YearlyAtTime = itm.YearlyAtTime,
                                OnDateOfYear = itm.OnDateOfYear,                                
                                YearlyMonthlyList = itm.YearlyMonthlyList,
                                StartAfterTimeType = itm.StartAfterTimeType,
                                StartAfterTime = itm.StartAfterTime,
                                StartAfterDate = itm.StartAfterDate,
                                StartClickTime = itm.StartClickTime,
                                strShowMessage = itm.strShowMessage,
                                BeforeMessage=itm.BeforeMessage,
                                AfterMessage=itm.AfterMessage,
                                ReminderBefore = itm.ReminderBefore,
                                ReminderBeforeTimeType = itm.ReminderBeforeTimeType,
                                ReminderBeforeTime = itm.ReminderBeforeTime,
                                AlreadyReminderBefore = itm.AlreadyReminderBefore,                               
                                ReminderAfter = itm.ReminderAfter,
                                ReminderAfterTimeType = itm.ReminderAfterTimeType,
                                ReminderAfterTime = itm.ReminderAfterTime,
                                ReminderAfterRepeatTime = itm.ReminderAfterRepeatTime,                              
                                AlarmSoundFromHardDrive = itm.AlarmSoundFromHardDrive,
                                AlarmSoundFile = itm.AlarmSoundFile,                                
                                PanelColor = itm.PanelColor,                                                                
                                Fontcolor = itm.Fontcolor,
                                Fontfamily = itm.Fontfamily,                                
                                SelectStyle = itm.SelectStyle,
                                CloseFloatWin = itm.CloseFloatWin,
                                FloatWinLeft = itm.FloatWinLeft,
                                FloatWinTop = itm.FloatWinTop,
                                FloatWinWidth = itm.FloatWinWidth,
                                FloatWinHeight = itm.FloatWinHeight,                                
                                FloatWinOpacity = itm.FloatWinOpacity,
                                FloatWinStayOnTop = itm.FloatWinStayOnTop,

                                ActionType=itm.ActionType,
                                ShutdownPCType=itm.ShutdownPCType,
                                Apps=new List<AppDataType>(itm.Apps),
                                TotalSeconds=itm.TotalSeconds,
                                reminderStatus = itm.reminderStatus
                            };

                            ReminderCopyItem.Margin = new Thickness(2);
                            // The copy joins the end of App.Reminders, and reminderAddNew shows
                            // it.
                            App.Reminders.Add(ReminderCopyItem);

                            reminderAddNew();
                            break;
                        }
                    case ClockType.Clock:
                        {
                            ClockItem itm = (ClockItem)ContentList.SelectedItem;
                            // World clock copies keep the time zone choice, the defined zone and
                            // offset, the caption and year options and the hour format, with
                            // CloseFloatWin set to true as for the other clock types.
                            ClockItem ClockcopyItem = new ClockItem()
                            {
                                _name = itm._name + System.DateTime.Now.ToString("yyyyMMddHHmmss"),
                                ClockName = itm.ClockName,
                                timeZoneType = itm.timeZoneType,
                                DefinedTimeZone = itm.DefinedTimeZone,
                                DefinedTimeOffSet = itm.DefinedTimeOffSet,
                                TimeFormat = itm.TimeFormat,                            
                                ShowID= itm.ShowID,
                                ShowTimeCaption= itm.ShowTimeCaption,
                                ShortYear= itm.ShortYear,
                                hourFormat = itm.hourFormat,
                                PanelColor = itm.PanelColor,
                                FontColor = itm.FontColor,
                                Fontfamily = itm.Fontfamily,                              
                                SelectStyle = itm.SelectStyle,
                                CloseFloatWin = true,
                                FloatWinLeft = itm.FloatWinLeft,
                                FloatWinTop = itm.FloatWinTop,
                                FloatWinWidth = itm.FloatWinWidth,
                                FloatWinHeight = itm.FloatWinHeight,                               
                                FloatWinOpacity = itm.FloatWinOpacity,
                                FloatWinStayOnTop = itm.FloatWinStayOnTop
                            };

                            ClockcopyItem.Margin = new Thickness(2);
                            // The copy joins the end of App.Clocks, and clockAddNew shows it.
                            App.Clocks.Add(ClockcopyItem);
                            clockAddNew();
                            break;
                        }                    
                }
            }
        }

        /// <summary>
        /// Shows a text report for the current type. World clocks have no report, so with
        /// ClockType.Clock or ClockType.Non the click does nothing.
        /// </summary>
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            switch (TimerType)
            {
                case ClockType.Alarm:
                    SaveAlarmReport();
                    break;
                case ClockType.CountdownTimer:
                    SaveCountdownTimerReport();
                    break;
                case ClockType.Stopwatch:
                    SaveStopwatchReport();
                    break;
                case ClockType.Reminder:
                    SaveReminderReport();
                    break;
                case ClockType.Sticker:
                    SaveStickerReport();
                    break;
            }
        }

        #endregion

        #region Methods -- AddNew (Alarm, Countdown, Stopwatch, Sticker, Reminder)

        /// <summary>
        /// Opens a topmost setup window built with a null argument. Show does not wait for the
        /// window, so this method returns before anything is set up.
        /// </summary>
        public void AlarmClockAddNew()
        {
            AlarmSetupWin alarmSetupWin = new AlarmSetupWin(null);
            alarmSetupWin.Topmost = true;
                       
            // When this window raises AlarmClockSetupSaved, the list is rebuilt from
            // App.AlarmClocks, so whatever is in the collection by then is shown. Each call
            // creates a new window with its own handler, so a save in one window never refreshes
            // through another window's subscription.
            alarmSetupWin.AlarmClockSetupSaved += () =>
            {
                alarmAddNew();                
            };
            alarmSetupWin.Show();
                        
        }

        /// <summary>
        /// Rebuilds ContentList from App.AlarmClocks in collection order. An empty collection
        /// leaves the list exactly as it was, which is why the delete handlers clear it themselves.
        /// A rebuild always shows the whole collection, so it also ends any search.
        /// </summary>
        public void alarmAddNew()
        {
            if (App.AlarmClocks.Count != 0)
            {
                // Clearing the list also drops its selection, so after a rebuild nothing is
                // selected.
                ContentList.Items.Clear();
                foreach (AlarmClockItem itm in App.AlarmClocks)
                {
                    // The TimerCopy handler is taken off before it is attached, so a rebuild
                    // never leaves it attached twice and one Copy makes one copy.
                    itm.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                    itm.TimerCopy += new RoutedEventHandler(btCopy_Click);
                    // Every shown item gets the same 2-pixel margin, whichever path added it.
                    itm.Margin = new Thickness(2);
                    // The item object itself is added, so the list and the collection hold the
                    // same objects. The move handlers depend on this when they compare collection
                    // entries with SelectedItem by reference.
                    ContentList.Items.Add(itm);
                }
            }
        }

        /// <summary>
        /// Same pattern as AlarmClockAddNew for a world clock: a topmost setup window built with
        /// null, and a list rebuild when it raises ClockSetupSaved.
        /// </summary>
        public void ClockAddNew()
        {
            ClockSetupWin clockSetupWin = new ClockSetupWin(null);
            clockSetupWin.Topmost = true;

            clockSetupWin.ClockSetupSaved += () =>
            {
                clockAddNew();
            };
            clockSetupWin.Show();
        }

        /// <summary>
        /// Same rebuild as alarmAddNew over App.Clocks, including removing the Copy handler before
        /// adding it again; an empty collection leaves the list alone.
        /// </summary>
        public void clockAddNew()
        {
            if (App.Clocks.Count != 0)
            {
                ContentList.Items.Clear();
                foreach (ClockItem itm in App.Clocks)
                {
                    itm.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                    itm.TimerCopy += new RoutedEventHandler(btCopy_Click);
                    itm.Margin = new Thickness(2);
                    ContentList.Items.Add(itm);
                }
            }
        }

        /// <summary>
        /// Opens a topmost countdown setup window built with null; its CountdownClockSetupSaved
        /// event rebuilds the countdown list.
        /// </summary>
        public void CountdownAddNew()
        {
            CountdownSetupWin countdownSetupWin = new CountdownSetupWin(null);
            countdownSetupWin.Topmost = true;
            countdownSetupWin.CountdownClockSetupSaved += () =>
            {
                countdownAddNew();
            };
            countdownSetupWin.Show();
        }

        /// <summary>
        /// Rebuilds ContentList from App.CountdownClocks in order and does nothing when the
        /// collection is empty.
        /// </summary>
        public void countdownAddNew()
        {
            if (App.CountdownClocks.Count != 0)
            {
                ContentList.Items.Clear();
                foreach (CountdownClockItem itm in App.CountdownClocks)
                {
                    itm.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                    itm.TimerCopy += new RoutedEventHandler(btCopy_Click);
                    itm.Margin = new Thickness(2);
                    ContentList.Items.Add(itm);
                }
            }
        }

        /// <summary>
        /// Opens a topmost stopwatch setup window built with null; StopwatchSetupSaved triggers the
        /// stopwatch list rebuild.
        /// </summary>
        public void StopwatchAddNew()
        {
            StopwatchSetupWin stopwatchSetupWin = new StopwatchSetupWin(null);
            stopwatchSetupWin.Topmost = true;

            stopwatchSetupWin.StopwatchSetupSaved += () =>
            {
                stopwatchAddNew();
            };          
            stopwatchSetupWin.Show();
        }

        /// <summary>
        /// Rebuilds ContentList from App.Stopwatches in order and does nothing when the collection
        /// is empty.
        /// </summary>
        public void stopwatchAddNew()
        {
            if (App.Stopwatches.Count != 0)
            {
                ContentList.Items.Clear();
                foreach (StopwatchItem itm in App.Stopwatches)
                {
                    itm.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                    itm.TimerCopy += new RoutedEventHandler(btCopy_Click);
                    itm.Margin = new Thickness(2);
                    ContentList.Items.Add(itm);
                }
            }
        }

        /// <summary>
        /// Opens a topmost sticker setup window built with null; StickerSetupSaved triggers the
        /// sticker list rebuild.
        /// </summary>
        public void StickerAddNew()
        {
            StickerSetupWin stickerSetupWin = new StickerSetupWin(null);
            stickerSetupWin.Topmost = true;

            stickerSetupWin.StickerSetupSaved += () =>
            {
                stickerAddNew();
            };
            stickerSetupWin.Show();
        }

        /// <summary>
        /// Rebuilds ContentList from App.Stickers in order and does nothing when the collection is
        /// empty.
        /// </summary>
        public void stickerAddNew()
        {
            if (App.Stickers.Count != 0)
            {
                ContentList.Items.Clear();
                foreach (StickerItem itm in App.Stickers)
                {
                    itm.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                    itm.TimerCopy += new RoutedEventHandler(btCopy_Click);
                    itm.Margin = new Thickness(2);
                    ContentList.Items.Add(itm);
                }
            }
        }

        /// <summary>
        /// Opens a topmost reminder setup window built with null and returns without waiting for
        /// it.
        /// </summary>
        public void ReminderAddNew()
        {
            ReminderSetupWin reminderSetupWin = new ReminderSetupWin(null);
            reminderSetupWin.Topmost = true;

            //when the reminder is saved, show the reminder

            reminderSetupWin.ReminderSetupSaved += () =>
            {
                reminderAddNew();
            };

            reminderSetupWin.Show();
        }

        /// <summary>
        /// Rebuilds ContentList from App.Reminders in order and does nothing when the collection is
        /// empty.
        /// </summary>
        public void reminderAddNew()
        {
            if (App.Reminders.Count != 0)
            {
                ContentList.Items.Clear();

                foreach (ReminderItem itm in App.Reminders)
                {
                    itm.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                    itm.TimerCopy += new RoutedEventHandler(btCopy_Click);
                    itm.Margin = new Thickness(2);
                    ContentList.Items.Add(itm);
                }
            }
        }

        /// <summary>
        /// Moves the selected item one place earlier in its App collection and rebuilds the list.
        /// Nothing happens with no selection, or when the item is already the first row of
        /// ContentList.
        /// </summary>
        private void btUP_Click(object sender, RoutedEventArgs e)
        {
            if (ContentList.SelectedIndex != -1)
            {
                switch (TimerType)
                {
                    case ClockType.Alarm:
                        {
                            if (ContentList.SelectedIndex != 0)
                            {
                                // The selected item is looked up in App.AlarmClocks, so the
                                // right item moves even after a search has narrowed the list.
                                for (int i = 0; i < App.AlarmClocks.Count; i++)
                                {
                                    if (App.AlarmClocks[i] == ContentList.SelectedItem)
                                    {
                                        // With App.AlarmClocks holding A, B, C and B found at i =
                                        // 1, Remove leaves A, C and Insert at 0 gives B, A, C;
                                        // alarmAddNew then redraws the list in that order.
                                        AlarmClockItem itm = App.AlarmClocks[i];
                                        App.AlarmClocks.Remove(itm);
                                        App.AlarmClocks.Insert(i - 1, itm);                                        
                                        // The rebuild clears the selection, so the moved item must
                                        // be selected again before the next move.
                                        alarmAddNew();
                                        // The break stops the scan right after the collection
                                        // changed, so the loop never reads the shifted indexes.
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    case ClockType.CountdownTimer:
                        {
                            // The same rule applies to countdowns: the selected item is looked
                            // up in App.CountdownClocks, and the top row cannot move up.
                            if (ContentList.SelectedIndex != 0)
                            {
                                for (int i = 0; i < App.CountdownClocks.Count; i++)
                                {
                                    if (App.CountdownClocks[i] == ContentList.SelectedItem)
                                    {
                                        // Remove then Insert at i - 1 swaps the item with its
                                        // predecessor in App.CountdownClocks, and the rebuild
                                        // shows the new order with nothing selected.
                                        CountdownClockItem itm = App.CountdownClocks[i];
                                        App.CountdownClocks.Remove(itm);
                                        App.CountdownClocks.Insert(i - 1, itm);                                        
                                        countdownAddNew();
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    case ClockType.Stopwatch:
                        {
                            // The same rule applies to stopwatches: the selected item is looked
                            // up in App.Stopwatches, and the top item stays put.
                            if (ContentList.SelectedIndex != 0)
                            {
                                for (int i = 0; i < App.Stopwatches.Count; i++)
                                {
                                    if (App.Stopwatches[i] == ContentList.SelectedItem)
                                    {
                                        // The same remove-and-insert swap moves the stopwatch
                                        // ahead of its predecessor in App.Stopwatches.
                                        StopwatchItem itm = App.Stopwatches[i];
                                        App.Stopwatches.Remove(itm);
                                        App.Stopwatches.Insert(i - 1, itm);
                                        stopwatchAddNew();
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    case ClockType.Sticker:
                        {
                            // The same rule applies to stickers: the selected item is looked up
                            // in App.Stickers.
                            if (ContentList.SelectedIndex != 0)
                            {
                                for (int i = 0; i < App.Stickers.Count; i++)
                                {
                                    if (App.Stickers[i] == ContentList.SelectedItem)
                                    {
                                        // The same swap moves the sticker ahead of its predecessor
                                        // in App.Stickers.
                                        StickerItem itm = App.Stickers[i];
                                        App.Stickers.Remove(itm);
                                        App.Stickers.Insert(i - 1, itm);
                                        stickerAddNew();
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    case ClockType.Reminder:
                        {
                            // The same rule applies to reminders: the selected item is looked up
                            // in App.Reminders.
                            if (ContentList.SelectedIndex != 0)
                            {
                                for (int i = 0; i < App.Reminders.Count; i++)
                                {
                                    if (App.Reminders[i] == ContentList.SelectedItem)
                                    {
                                        // The same swap moves the reminder ahead of its
                                        // predecessor in App.Reminders.
                                        ReminderItem itm = App.Reminders[i];
                                        App.Reminders.Remove(itm);
                                        App.Reminders.Insert(i - 1, itm);
                                        reminderAddNew();
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    case ClockType.Clock:
                        {
                            // The same rule applies to world clocks: the selected item is looked
                            // up in App.Clocks.
                            if (ContentList.SelectedIndex != 0)
                            {
                                for (int i = 0; i < App.Clocks.Count; i++)
                                {
                                    if (App.Clocks[i] == ContentList.SelectedItem)
                                    {
                                        // The same swap moves the world clock ahead of its
                                        // predecessor in App.Clocks.
                                        ClockItem itm = App.Clocks[i];
                                        App.Clocks.Remove(itm);
                                        App.Clocks.Insert(i - 1, itm);                                        
                                        clockAddNew();
                                        break;
                                    }
                                }
                            }
                            break;
                        }                    
                }
            }
        }

        /// <summary>
        /// Moves the selected item one place later in its App collection and rebuilds the list.
        /// </summary>
        private void btDown_Click(object sender, RoutedEventArgs e)
        {
            // count is the last list index, so selecting the bottom row skips the move. On an
            // empty list both count and SelectedIndex are -1 and the switch is skipped. With a
            // non-empty list and no selection, the loops find no entry equal to the null
            // SelectedItem, so nothing moves.
            int count = ContentList.Items.Count - 1;
            if (ContentList.SelectedIndex != count)
            {
                switch (TimerType)
                {
                    case ClockType.Alarm:
                        {
                            // As with moving up, the selected item is looked up in the full
                            // App.AlarmClocks collection.
                            for (int i = 0; i < App.AlarmClocks.Count; i++)
                            {
                                if (App.AlarmClocks[i] == ContentList.SelectedItem)
                                {
                                    // With A, B, C and B at i = 1, Remove leaves A, C and Insert
                                    // at 2 puts B after C, giving A, C, B. Because Remove
                                    // shortened the collection, index i + 1 now lies just past the
                                    // former next item.
                                    AlarmClockItem itm = App.AlarmClocks[i];
                                    App.AlarmClocks.Remove(itm);
                                    App.AlarmClocks.Insert(i + 1, itm);                                    
                                    // Rebuilding shows the whole collection again and clears the
                                    // selection, so a filtered list returns to full after a move.
                                    alarmAddNew();
                                    break;
                                }
                            }
                            break;
                        }
                    case ClockType.CountdownTimer:
                        {
                            // The selected item is looked up in App.CountdownClocks.
                            for (int i = 0; i < App.CountdownClocks.Count; i++)
                            {
                                if (App.CountdownClocks[i] == ContentList.SelectedItem)
                                {
                                    // The same remove-and-insert at i + 1 moves the countdown past
                                    // its successor in App.CountdownClocks.
                                    CountdownClockItem itm = App.CountdownClocks[i];
                                    App.CountdownClocks.Remove(itm);
                                    App.CountdownClocks.Insert(i + 1, itm);                                   
                                    countdownAddNew();
                                    break;
                                }
                            }
                            break;
                        }
                    case ClockType.Stopwatch:
                        {
                            // The selected item is looked up in App.Stopwatches.
                            for (int i = 0; i < App.Stopwatches.Count; i++)
                            {
                                if (App.Stopwatches[i] == ContentList.SelectedItem)
                                {
                                    // The same remove-and-insert moves the stopwatch past its
                                    // successor in App.Stopwatches.
                                    StopwatchItem itm = App.Stopwatches[i];
                                    App.Stopwatches.Remove(itm);
                                    App.Stopwatches.Insert(i + 1, itm);                                    
                                    stopwatchAddNew();
                                    break;
                                }
                            }
                            break;
                        }
                    case ClockType.Sticker:
                        {
                            // The selected item is looked up in App.Stickers.
                            for (int i = 0; i < App.Stickers.Count; i++)
                            {
                                if (App.Stickers[i] == ContentList.SelectedItem)
                                {
                                    // The same remove-and-insert moves the sticker past its
                                    // successor in App.Stickers.
                                    StickerItem itm = App.Stickers[i];
                                    App.Stickers.Remove(itm);
                                    App.Stickers.Insert(i + 1, itm);                                    
                                    stickerAddNew();
                                    break;
                                }
                            }
                            break;
                        }
                    case ClockType.Reminder:
                        {
                            // The selected item is looked up in App.Reminders.
                            for (int i = 0; i < App.Reminders.Count; i++)
                            {
                                if (App.Reminders[i] == ContentList.SelectedItem)
                                {
                                    // The same remove-and-insert moves the reminder past its
                                    // successor in App.Reminders.
                                    ReminderItem itm = App.Reminders[i];
                                    App.Reminders.Remove(itm);
                                    App.Reminders.Insert(i + 1, itm);                                    
                                    reminderAddNew();
                                    break;
                                }
                            }
                            break;
                        }
                    case ClockType.Clock:
                        {
                            // The selected item is looked up in App.Clocks.
                            for (int i = 0; i < App.Clocks.Count; i++)
                            {
                                if (App.Clocks[i] == ContentList.SelectedItem)
                                {
                                    // The same remove-and-insert moves the world clock past its
                                    // successor in App.Clocks.
                                    ClockItem itm = App.Clocks[i];
                                    App.Clocks.Remove(itm);
                                    App.Clocks.Insert(i + 1, itm);
                                    clockAddNew();
                                    break;
                                }
                            }
                            break;
                        }                   
                }
            }
        }

        /// <summary>
        /// Marks the selected item for editing: CloseFloatWin and EditClick are set on the item,
        /// and this control opens no window of its own. With no selection nothing happens.
        /// </summary>
        private void ListBoxItem_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            if (ContentList.SelectedIndex != -1)
            {
                switch (TimerType)
                {
                    case ClockType.Alarm:
                        {
                            AlarmClockItem item = (AlarmClockItem)ContentList.SelectedItem;
                            item.CloseFloatWin = true;
                            item.EditClick = true;                            
                            break;
                        }
                    case ClockType.CountdownTimer:
                        {
                            CountdownClockItem item = (CountdownClockItem)ContentList.SelectedItem;                            
                            item.CloseFloatWin = true;
                            item.EditClick = true;
                            break;
                        }
                    case ClockType.Stopwatch:
                        {
                            StopwatchItem item = (StopwatchItem)ContentList.SelectedItem;
                            item.CloseFloatWin = true;
                            item.EditClick = true;
                            break;
                        }
                    case ClockType.Sticker:
                        {
                            StickerItem item = (StickerItem)ContentList.SelectedItem;
                            item.CloseFloatWin = true;
                            item.EditClick = true;
                            break;
                        }
                    case ClockType.Reminder:
                        {
                            ReminderItem item = (ReminderItem)ContentList.SelectedItem;
                            item.CloseFloatWin = true;
                            item.EditClick = true;
                            break;
                        }
                    case ClockType.Clock:
                        {
                            ClockItem item = (ClockItem)ContentList.SelectedItem;                          
                            item.CloseFloatWin = true;
                            item.EditClick = true;
                            break;
                        }                   
                }
            }
        }

        /// <summary>
        /// Lets code outside this control start the add flow. Raising btNew's Click event sends it
        /// through btNew_Click exactly like a user click, including the TimerType switch.
        /// </summary>
        public void MainWindowAddNew()
        {
            btNew.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        #endregion

        /// <summary>
        /// Chooses which kind of item every handler here works on. Each switch reads it at click
        /// time, so changing it redirects all buttons at once; it does not rebuild ContentList by
        /// itself.
        /// </summary>
        public ClockType TimerType
        {
            get { return (ClockType)GetValue(TimerTypeProperty); }
            set { SetValue(TimerTypeProperty, value); }
        }

        /// <summary>
        /// Registered with the default ClockType.Non and OnClockTypeChanged. WPF runs the callback
        /// only when the value actually changes, so the default alone never sets a title.
        /// </summary>
        public static readonly DependencyProperty TimerTypeProperty =
            DependencyProperty.Register(
                      "TimerType", typeof(ClockType),
                      typeof(Clocks),
                      new PropertyMetadata(ClockType.Non, OnClockTypeChanged));

        /// <summary>
        /// Sets the title from application resources for the new type and hides Start All for
        /// stickers, reminders and world clocks, which btStartAll_Click has no case for. No case
        /// makes the button visible again, and Non matches no case.
        /// </summary>
        private static void OnClockTypeChanged(DependencyObject o,
                      DependencyPropertyChangedEventArgs e)
        {
            // The cast is safe because the property is registered only on Clocks, so WPF passes a
            // Clocks instance here.
            Clocks clocks = (Clocks)o;
            ClockType ChangedType = (ClockType)e.NewValue;

            switch (ChangedType)
            {
                case ClockType.Alarm:
                    clocks.strTitle.Text = Application.Current.Resources["strAlarmClock"].ToString();
                    break;
                case ClockType.CountdownTimer:
                    clocks.strTitle.Text = Application.Current.Resources["strCountdownTimer"].ToString();
                    break;
                case ClockType.Stopwatch:
                    clocks.strTitle.Text = Application.Current.Resources["strStopwatch"].ToString();
                    break;
                case ClockType.Sticker:
                    clocks.strTitle.Text = Application.Current.Resources["strDesktopStickers"].ToString();
                    clocks.btStartAll.Visibility = Visibility.Collapsed;
                    break;
                case ClockType.Reminder:
                    clocks.strTitle.Text = Application.Current.Resources["strReminder"].ToString();
                    clocks.btStartAll.Visibility = Visibility.Collapsed;
                    break;
                case ClockType.Clock:
                    clocks.strTitle.Text = Application.Current.Resources["strWorldclock"].ToString();
                    clocks.btStartAll.Visibility = Visibility.Collapsed;
                    break;               
            }
        }

        #region Save Alarmclock, Countdown and Stopwatch report

        /// <summary>
        /// Builds a plain-text alarm report. The header holds the localized report title, the
        /// current short date and long time, a dashed rule, column captions and a blank line,
        /// followed by one row per alarm. An empty collection produces no report, and any exception
        /// is shown in full in a message box.
        /// </summary>
        private void SaveAlarmReport()
        {
            if (App.AlarmClocks.Count != 0)
            {
                try
                {
                    StringBuilder ReportContent = new StringBuilder();
                    ReportContent.AppendLine(Application.Current.Resources["strAlarmClockReport"].ToString() + "-"                           
                            + System.DateTime.Now.ToShortDateString() + "    " + DateTime.Now.ToLongTimeString());
                    ReportContent.AppendLine("---------------------------------------------------------------------------");
                    ReportContent.AppendLine(Application.Current.Resources["strClockName"].ToString() + "                          " + Application.Current.Resources["strTime"].ToString());

                    ReportContent.AppendLine(string.Empty);

                    foreach (AlarmClockItem alarmClockItem in App.AlarmClocks)
                    {
                        // Columns are separated by a fixed run of spaces, not padded to a width,
                        // so a longer name pushes that row's time further right.
                        ReportContent.AppendLine(alarmClockItem.ClockName + "                        " + alarmClockItem.dAlarm.ToString());
                    }
                    // The finished text and a localized caption are passed to
                    // NotepadHelper.ShowMessage; this method writes nothing itself.
                    NotepadHelper.ShowMessage(ReportContent.ToString(), Application.Current.Resources["strSaveAlarmClockReport"].ToString());
                }
                catch (Exception ex)
                {
                    // ex.ToString() shows the exception type, message and stack trace.
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Same report layout for countdowns, listed in App.CountdownClocks order.
        /// </summary>
        private void SaveCountdownTimerReport()
        {
            if (App.CountdownClocks.Count != 0)
            {
                try
                {
                    StringBuilder ReportContent = new StringBuilder();
                    ReportContent.AppendLine(Application.Current.Resources["strCountdownTimerReport"].ToString() + "-" 
                        + System.DateTime.Now.ToShortDateString() 
                        + "    " + DateTime.Now.ToLongTimeString());
                    ReportContent.AppendLine("---------------------------------------------------------------------------");
                    ReportContent.AppendLine(Application.Current.Resources["strClockName"].ToString() + "                        " + Application.Current.Resources["strTime"].ToString());

                    ReportContent.AppendLine(string.Empty);

                    foreach (CountdownClockItem countdownClockItem in App.CountdownClocks)
                    {
                        // Hours are printed without padding and minutes and seconds with two
                        // digits, so 1 h 5 min 3 s reads 1:05:03 and 120 hours simply prints three
                        // digits.
                        ReportContent.AppendLine(countdownClockItem.ClockName + "                        "
                                    + countdownClockItem.Hours.ToString()
                                    + ":" + countdownClockItem.Minutes.ToString("00")
                                    + ":" + countdownClockItem.Seconds.ToString("00"));
                    }
                    NotepadHelper.ShowMessage(ReportContent.ToString(), Application.Current.Resources["strSaveCountdownReport"].ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Lists each stopwatch with its displayed value and adds a grand total under a second
        /// rule. The total is summed from the display texts at the moment of the click, not from a
        /// stored value.
        /// </summary>
        private void SaveStopwatchReport()
        {
            if (App.Stopwatches.Count != 0)
            {
                try
                {
                    // total starts at zero, and each parsed stopwatch is added to it in the loop.
                    TimeSpan total = new TimeSpan();
                    StringBuilder ReportContent = new StringBuilder();
                    ReportContent.AppendLine(Application.Current.Resources["strStopwatchReport"].ToString() + "-"
                        + System.DateTime.Now.ToShortDateString()
                        + "    " + DateTime.Now.ToLongTimeString());
                    ReportContent.AppendLine("---------------------------------------------------------------------------");
                    ReportContent.AppendLine(Application.Current.Resources["strClockName"].ToString() + "                  " + Application.Current.Resources["strTotalTime"].ToString());
                    
                    ReportContent.AppendLine(string.Empty);

                    foreach (StopwatchItem stopwatchItem in App.Stopwatches)
                    {
                        // The row uses StopwatchValue.Text as it stands, while the sum below
                        // parses a trimmed copy of it.
                        ReportContent.AppendLine(stopwatchItem.ClockName + "                  " + stopwatchItem.StopwatchValue.Text);
                        // Trim removes surrounding spaces so the first field parses as a plain
                        // number.
                        string[] arrayIntervalBase = stopwatchItem.StopwatchValue.Text.Trim().Split(':');
                        string[] arraySec = arrayIntervalBase[2].Split('.');

                        // Each stopwatch's display text is read back as "h:m:s.f" and split on ':'
                        // and then '.'. The part after the dot is hundredths, so it is multiplied
                        // by 10 into the milliseconds slot: "00:01:05.50" adds 0 h, 1 min, 5 s and
                        // 500 ms. Text with fewer than three ':' parts, or with no '.', throws
                        // here, and the catch below reports it.
                        total += new TimeSpan(0, int.Parse(arrayIntervalBase[0]), int.Parse(arrayIntervalBase[1]), int.Parse(arraySec[0]), int.Parse(arraySec[1]) * 10);
                    }

                    TimeSpan newTotal;
                    // newTotal is built from the same tick count, so it holds the same duration as
                    // total.
                    newTotal = new TimeSpan(total.Ticks);

                    string strFinalTime;
                    // Hours are Days * 24 + Hours, so a sum above one day keeps counting hours
                    // instead of wrapping, and the last field is Milliseconds / 10, again in
                    // hundredths. A total of 1 day 2 h 3 min 4.5 s prints as 26:03:04:50.
                    strFinalTime = string.Format(CultureInfo.CurrentCulture, "{0:00}:{1:00}:{2:00}:{3:00}",
                            newTotal.Days * 24 + newTotal.Hours,
                            newTotal.Minutes,
                            newTotal.Seconds,
                            newTotal.Milliseconds / 10);

                    ReportContent.AppendLine("---------------------------------------------------------------------------");
                    // This caption is a fixed English string, unlike the resource-based captions
                    // above it.
                    ReportContent.AppendLine("Total time:              " + strFinalTime);

                    NotepadHelper.ShowMessage(ReportContent.ToString(), Application.Current.Resources["strSaveStopwatchReport"].ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Builds the reminder report. Each row gives the name, the next-run text shown on the
        /// item, and its Years, Months, Days, Hours, Minutes and Seconds fields as two digits
        /// joined by colons, so 0 years, 1 month, 2 days, 3 h, 4 min and 5 s print as
        /// 00:01:02:03:04:05.
        /// </summary>
        private void SaveReminderReport()
        {
            if (App.Reminders.Count != 0)
            {
                try
                {
                    StringBuilder ReportContent = new StringBuilder();
                    ReportContent.AppendLine(Application.Current.Resources["strReminderReport"].ToString() + "-"
                        + System.DateTime.Now.ToShortDateString()
                        + "    " + DateTime.Now.ToLongTimeString());
                    ReportContent.AppendLine("---------------------------------------------------------------------------");
                    ReportContent.AppendLine(Application.Current.Resources["strClockName"].ToString() + "             " + Application.Current.Resources["strNextRunDateTime"].ToString()
                                            + "         " + Application.Current.Resources["strCountdownTimer"].ToString());

                    ReportContent.AppendLine(string.Empty);

                    foreach (ReminderItem reminderItem in App.Reminders)
                    {
                        // txtNextRun.Text is taken as displayed, so the row shows whatever the
                        // item currently has on screen.
                        ReportContent.AppendLine(reminderItem.ClockName + "  " + reminderItem.txtNextRun.Text 
                                            + "     " + reminderItem.Years.ToString("00")
                                            + ":" + reminderItem.Months.ToString("00")
                                            + ":" + reminderItem.Days.ToString("00")
                                            + ":" + reminderItem.Hours.ToString("00")
                                            + ":" + reminderItem.Minutes.ToString("00")
                                            + ":" + reminderItem.Seconds.ToString("00"));
                    }
                    NotepadHelper.ShowMessage(ReportContent.ToString(), Application.Current.Resources["strSaveReminderReport"].ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Builds the sticker report, which holds only each sticker's displayed text from
        /// txtDisplayText, one AppendLine per sticker. Text with line breaks keeps them, so one
        /// sticker can take several report lines.
        /// </summary>
        private void SaveStickerReport()
        {
            if (App.Stickers.Count != 0)
            {
                try
                {
                    StringBuilder ReportContent = new StringBuilder();
                    ReportContent.AppendLine(Application.Current.Resources["strStickerReport"].ToString() + "-"
                            + System.DateTime.Now.ToShortDateString()
                            + "    " + DateTime.Now.ToLongTimeString());
                    ReportContent.AppendLine("---------------------------------------------------------------------------");
                    ReportContent.AppendLine(Application.Current.Resources["strContent"].ToString());

                    ReportContent.AppendLine(string.Empty);

                    foreach (StickerItem stickerItem in App.Stickers)
                    {
                        ReportContent.AppendLine(stickerItem.txtDisplayText.Text);
                    }
                    NotepadHelper.ShowMessage(ReportContent.ToString(), Application.Current.Resources["strSaveStickerReport"].ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        #endregion

        #region Methods -- Search a clock and Clear search textbox

        /// <summary>
        /// Searches on the trimmed box text when the box is not empty, then always empties the box,
        /// so the filtered list stays with no search text left; btReturn_Click brings back the full
        /// list. Text of only spaces passes the empty check and trims to an empty string, and
        /// IndexOf with an empty string returns 0, so every item matches.
        /// </summary>
        private void btSearch_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtSearch.Text))
            {
                SearchClocks(txtSearch.Text.Trim());
            }

            CleartxtSearch();
        }

        /// <summary>
        /// Return in the search box does the same as the search button; other keys are left alone.
        /// </summary>
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (!string.IsNullOrEmpty(txtSearch.Text))
                {
                    SearchClocks(txtSearch.Text.Trim());
                }
                CleartxtSearch();
            }
        }

        /// <summary>
        /// The list is cleared and refilled with matching items in collection order. The match is a
        /// case-insensitive substring test: on ClockName for most types and on DisplayText for
        /// stickers. Reordering looks the selected item up in the collection, so it also works on a
        /// filtered list.
        /// </summary>
        private void SearchClocks(string strToSearch)
        {
            try
            {
                // The list is emptied first, so a search with no match leaves ContentList empty
                // rather than showing the earlier items.
                ContentList.Items.Clear();

                switch (TimerType)
                {
                    case ClockType.Alarm:
                        {
                            foreach (AlarmClockItem item in App.AlarmClocks)
                            {
                                // IndexOf with OrdinalIgnoreCase compares characters with no
                                // culture rules and ignores case, so searching larm matches a
                                // clock named Alarm 1.
                                if (item.ClockName.IndexOf(strToSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    // Matches get the same Copy wiring and margin as in a full
                                    // rebuild, so Copy and the move buttons still work on a
                                    // filtered list.
                                    item.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                                    item.TimerCopy += new RoutedEventHandler(btCopy_Click);
                                    item.Margin = new Thickness(2);
                                    ContentList.Items.Add(item);
                                }
                            }
                            break;
                        }
                    case ClockType.CountdownTimer:
                        {
                            foreach (CountdownClockItem item in App.CountdownClocks)
                            {
                                if (item.ClockName.IndexOf(strToSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    item.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                                    item.TimerCopy += new RoutedEventHandler(btCopy_Click);
                                    item.Margin = new Thickness(2);
                                    ContentList.Items.Add(item);
                                }
                            }
                            break;
                        }
                    case ClockType.Stopwatch:
                        {
                            foreach (StopwatchItem item in App.Stopwatches)
                            {
                                if (item.ClockName.IndexOf(strToSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    item.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                                    item.TimerCopy += new RoutedEventHandler(btCopy_Click);
                                    item.Margin = new Thickness(2);
                                    ContentList.Items.Add(item);
                                }
                            }
                            break;
                        }
                    case ClockType.Sticker:
                        {
                            foreach (StickerItem item in App.Stickers)
                            {
                                // Stickers are matched on DisplayText rather than a name.
                                if (item.DisplayText.IndexOf(strToSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    item.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                                    item.TimerCopy += new RoutedEventHandler(btCopy_Click);
                                    item.Margin = new Thickness(2);
                                    ContentList.Items.Add(item);
                                }
                            }
                            break;
                        }
                    case ClockType.Reminder:
                        {
                            foreach (ReminderItem item in App.Reminders)
                            {
                                if (item.ClockName.IndexOf(strToSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    item.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                                    item.TimerCopy += new RoutedEventHandler(btCopy_Click);
                                    item.Margin = new Thickness(2);
                                    ContentList.Items.Add(item);
                                }
                            }
                            break;
                        }
                    case ClockType.Clock:
                        {
                            foreach (ClockItem item in App.Clocks)
                            {
                                if (item.ClockName.IndexOf(strToSearch, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    item.TimerCopy -= new RoutedEventHandler(btCopy_Click);
                                    item.TimerCopy += new RoutedEventHandler(btCopy_Click);
                                    item.Margin = new Thickness(2);
                                    ContentList.Items.Add(item);
                                }
                            }
                            break;
                        }                   
                }                
            }

            catch (Exception ex)
            {
                // An exception while filtering, such as one from an item whose name is null, is
                // shown in a message box, and the items added before it stay listed.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Ends a search by rebuilding the full list for the current type. With an empty collection
        /// the rebuild does nothing, and the list stays as the search left it.
        /// </summary>
        private void btReturn_Click(object sender, RoutedEventArgs e)
        {
            switch (TimerType)
            {
                case ClockType.Alarm:
                    alarmAddNew();
                    break;
                case ClockType.CountdownTimer:
                    countdownAddNew();
                    break;
                case ClockType.Stopwatch:
                    stopwatchAddNew();
                    break;
                case ClockType.Sticker:
                    stickerAddNew();
                    break;
                case ClockType.Reminder:
                    reminderAddNew();
                    break;
                case ClockType.Clock:
                    clockAddNew();
                    break;              
            }
        }

        /// <summary>
        /// Empties the search box after each search; the shown list is not touched.
        /// </summary>
        private void CleartxtSearch()
        {
            txtSearch.Text = "";
        }
        #endregion
    }
}
