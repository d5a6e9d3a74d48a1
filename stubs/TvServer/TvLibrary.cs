// Stand-in for the TV server host: its logging, tuning, country and service-provider types.
using System;
using System.Collections.Generic;

namespace TvLibrary.Log
{
    /// <summary>
    /// Log prints each line to standard output rather than to the host's log files.
    /// CountryCollection holds only a short run of countries numbered from 0, where the host lists
    /// them all. CardType has only two of the host's card types.
    /// </summary>
    public static class Log
    {
        public static void WriteFile(string format, params object[] args)
        {
            Console.WriteLine("log: " + format, args);
        }

        public static void Debug(string format, params object[] args)
        {
            Console.WriteLine("debug: " + format, args);
        }
    }
}

namespace TvLibrary
{
    public class Country
    {
        public Country(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
    }

    public class CountryCollection
    {
        private static readonly string[] names = {
            "Afghanistan", "Albania", "Algeria", "American Samoa", "Andorra", "Angola",
            "Anguilla", "Antigua", "Argentina", "Armenia", "Aruba", "Australia", "Austria" };

        public CountryCollection()
        {
            Countries = new Country[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                Countries[i] = new Country(i, names[i]);
            }
        }

        public Country[] Countries { get; private set; }
    }
}

namespace TvLibrary.Implementations
{
    public class AnalogChannel
    {
        public enum VideoInputType
        {
            Tuner, VideoInput1, VideoInput2, VideoInput3, SvhsInput1, SvhsInput2, SvhsInput3,
            RgbInput1, RgbInput2, RgbInput3, YRYBYInput1, YRYBYInput2, YRYBYInput3
        }

        public enum AudioInputType
        {
            Automatic, Tuner, AUXInput1, AUXInput2, AUXInput3, LineInput1, LineInput2, LineInput3,
            SPDIFInput1, SPDIFInput2, SPDIFInput3
        }

        public string Name { get; set; }
        public bool IsTv { get; set; }
        public bool IsRadio { get; set; }
        public int ChannelNumber { get; set; }
        public Country Country { get; set; }
        public DirectShowLib.TunerInputType TunerSource { get; set; }
        public VideoInputType VideoSource { get; set; }
        public AudioInputType AudioSource { get; set; }
        public long Frequency { get; set; }
        public bool IsVCRSignal { get; set; }
    }
}

namespace TvLibrary.Interfaces
{
    public enum CardType
    {
        Analog, DvbT
    }

    public class GlobalServiceProvider
    {
        private static readonly GlobalServiceProvider instance = new GlobalServiceProvider();
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static GlobalServiceProvider Instance
        {
            get { return instance; }
        }

        public void Add<T>(T service)
        {
            services[typeof(T)] = service;
        }

        public void Remove<T>()
        {
            services.Remove(typeof(T));
        }

        public bool IsRegistered<T>()
        {
            return services.ContainsKey(typeof(T));
        }

        public T Get<T>()
        {
            object service;
            return services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
        }
    }
}

namespace DirectShowLib
{
    public enum TunerInputType
    {
        Cable, Antenna
    }
}
