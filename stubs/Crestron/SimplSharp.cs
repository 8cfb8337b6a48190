// A plain stand-in for the control system's SIMPL# runtime: only what the modules and ACM200
// call, over the console and System.Threading. See README.md.
using System;
using System.Threading;

namespace Crestron.SimplSharp
{
    public static class CrestronConsole
    {
        public static void Print(string format, params object[] args)
        {
            Console.Write(string.Format(format, args));
        }

        public static void PrintLine(string format, params object[] args)
        {
            Console.WriteLine(string.Format(format, args));
        }
    }

    public static class ErrorLog
    {
        public static void Error(string format, params object[] args)
        {
            Console.Error.WriteLine(string.Format(format, args));
        }
    }

    public enum CrestronStringEncoding
    {
        eEncodingASCII
    }

    /// <summary>
    /// Has no members in this stub, unlike the SIMPL# class, which offers Enter and Leave for
    /// locking.
    /// </summary>
    public class CCriticalSection
    {
    }

    public class CEvent
    {
        readonly AutoResetEvent handle = new AutoResetEvent(false);

        public void Close() { handle.Close(); }
        public bool Reset() { return handle.Reset(); }
        public bool Set() { return handle.Set(); }
        public bool Wait(int timeOutInMs) { return handle.WaitOne(timeOutInMs); }
    }

    public class CMutex
    {
        readonly Mutex mutex = new Mutex();

        public void Close() { mutex.Close(); }
        public void ReleaseMutex() { mutex.ReleaseMutex(); }
        public bool WaitForMutex() { return mutex.WaitOne(); }
    }
}
