using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TvDatabase;
using TvLibrary.Log;
using TvEngine.PowerScheduler.Interfaces;

namespace TvEngine.PowerScheduler.Handlers
{
  /// <summary>
  /// OzTiVoGrabberImportWakeupHandler is a TvEngine plugin.
  /// </summary>
  public class OzTiVoGrabberImportWakeupHandler : IWakeupHandler
  {
    private string _handlerName = "OzTiVoGrabberImportWakeupHandler";

    #region ctor

    /// <summary>
    /// Initializes a new instance of the <see cref="OzTiVoGrabberImportWakeupHandler"/> class.
    /// </summary>
    public OzTiVoGrabberImportWakeupHandler()
    {
    }

    /// <summary>
    /// Synchronized so concurrent PowerScheduler queries read the settings one at a time.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.Synchronized)]
    public DateTime GetNextWakeupTime(DateTime earliestWakeupTime)
    {
      bool ozTiVoGrabberImportEnabled = (new TvBusinessLayer()).GetSetting("UseSchedule", "false").Value == "true";
      // MaxValue tells PowerScheduler this handler needs no wakeup.
      if (!ozTiVoGrabberImportEnabled)
        return DateTime.MaxValue;

      DateTime now = DateTime.Now;
      DateTime defaultScheduleTime = new DateTime(now.Year, now.Month, now.Day,0,0,0);
      string ozTiVoGrabberScheduleTime = (new TvBusinessLayer()).GetSetting("ozTiVoGrabberRemoteScheduleTime", defaultScheduleTime.ToString()).Value;

      // Only the time of day is used, on today's date; the stored setting string is parsed with
      // the current culture.
      DateTime nextOzTiVoGrabberScheduleTime = (DateTime)TypeDescriptor.GetConverter(new DateTime(now.Year, now.Month, now.Day)).ConvertFrom(ozTiVoGrabberScheduleTime);
      if (nextOzTiVoGrabberScheduleTime == DateTime.MinValue)
        nextOzTiVoGrabberScheduleTime = defaultScheduleTime;
      nextOzTiVoGrabberScheduleTime = now.Date.Add(nextOzTiVoGrabberScheduleTime.TimeOfDay);

      //if the schedule time is in the past
      if (now > nextOzTiVoGrabberScheduleTime)
      {
        //... move it one day ahead in the future
        if (nextOzTiVoGrabberScheduleTime > DateTime.MinValue)
          nextOzTiVoGrabberScheduleTime = nextOzTiVoGrabberScheduleTime.AddDays(1.0);
      }
      Log.Debug(_handlerName + ".GetNextWakeupTime {0}", nextOzTiVoGrabberScheduleTime);
      // Wakes one minute early so the machine is up when the minute timer matches the schedule.
      nextOzTiVoGrabberScheduleTime = nextOzTiVoGrabberScheduleTime.AddMinutes(-1.0);//wakeup PC 1 minute before the EPG grabber is scheduled to run.
      return nextOzTiVoGrabberScheduleTime;
    }

    #endregion

    #region core

    public string HandlerName
    {get { return _handlerName; }}
    #endregion
  }
}
