/*
 * Discovers device drivers: every DLL in a folder is loaded and each concrete type implementing
 * IDeviceEnumerator is instantiated. The resulting array replaces Driver and sets IsInitialized.
 * Callers check IsInitialized and call Initialize once, as DeviceSelectionForm.OnShown does; a
 * repeat call rebuilds the list rather than adding to it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using SnS;
using XO.DeviceModel;
using System.Diagnostics;


namespace XO
{

    public static class DeviceDriverManager
    {

        private static bool isInitialized = false;
        /// <summary>
        /// Starts as an empty array, so Driver is never null before Initialize runs.
        /// </summary>
        private static IDeviceEnumerator[] driver = new IDeviceEnumerator[0];

        public static bool IsInitialized { get { return isInitialized; } }
        public static IDeviceEnumerator[] Driver { get { return driver; } }

        public static void Initialize(string path)
        {
            Trace.TraceInformation("DeviceDriverManager.FindDeviceDrivers(" + path + ")");

            List<IDeviceEnumerator> driverList = new List<IDeviceEnumerator>();
            DirectoryInfo arrivalDirectory = new DirectoryInfo(path);

            Trace.TraceInformation("DeviceDriverManager.FindDeviceDrivers: Searching libraries...");
            foreach (FileInfo f in arrivalDirectory.GetFiles("*.dll"))
            {
                Trace.TraceInformation("DeviceDriverManager.FindDeviceDrivers: Searching " + f.Name);
                try 
                {
                    // Loads by assembly name, not by path: "Foo.Bar.dll" becomes "Foo.Bar" (cut at
                    // the last dot), so the runtime resolves it through its usual probing rather
                    // than directly from the searched folder.
                    Assembly ras = AppDomain.CurrentDomain.Load(f.Name.Substring(0, f.Name.LastIndexOf('.')));

                    // Every class implementing IDeviceEnumerator that is not abstract is created through
                    // its public parameterless constructor; one DLL can add several drivers.
                    foreach (Type t in ras.GetTypes())
                    {
                        // GetInterfaces includes interfaces inherited from base classes, so
                        // subclasses of a driver type are matched too.
                        foreach (Type i in t.GetInterfaces())
                        {
                            if (i.Equals(typeof(IDeviceEnumerator)) && !t.IsAbstract)
                            {
                                Trace.TraceInformation("DeviceDriverManager.FindDeviceDrivers: Found device driver. Loading...");
                                IDeviceEnumerator enumerator = (IDeviceEnumerator)Activator.CreateInstance(t);
                                Trace.TraceInformation("DeviceDriverManager.FindDeviceDrivers: " + enumerator.DriverInformation.ToString());
                                driverList.Add(enumerator);
                            }
                        }
                    }
                }
                catch (BadImageFormatException) {}
                catch (Exception ex) 
                { 
                    // Files that are not managed assemblies end in the silent
                    // BadImageFormatException branch. Any other failure, such as a type lacking a
                    // parameterless constructor, skips the rest of that DLL, but drivers already
                    // added from it stay in the list.
                    Trace.TraceWarning("DeviceDriverManager.FindDeviceDrivers: Error loading device driver.\n" + ex.Message);
                }
            }

            Trace.TraceInformation("DeviceDriverManager.FindDeviceDrivers: Found " + driverList.Count + " device drivers.");
            // Assigned only after the whole scan, so Driver never exposes a half-built list.
            driver = driverList.ToArray();
            isInitialized = true;
        }
    }
}
