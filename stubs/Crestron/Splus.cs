// A plain stand-in for the control system's SIMPL+ runtime: what the compiled modules call, plus
// the few members a host needs to drive a module (Set on inputs, Value on parameters, Changed on
// outputs). Handlers run on the thread that sets the input. See README.md.
using System;
using System.Collections.Generic;
using System.Threading;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        // The modules use BoolToInt's result both inside TestForTrue and as an operand of || and
        // &&, so here it stays a bool.
        public static bool TestForTrue(bool value) { return value; }
        public static bool BoolToInt(bool value) { return value; }

        /// <summary>Waits the given number of hundredths of a second.</summary>
        public static void Delay(int hundredths)
        {
            Thread.Sleep(hundredths * 10);
        }

        /// <summary>Drives the output to 1 for the given hundredths of a second, then back to 0.</summary>
        public static void Pulse(int hundredths, DigitalOutput output)
        {
            output.Value = 1;
            Delay(hundredths);
            output.Value = 0;
        }
    }

    /// <summary>A string that keeps at most the length it was declared with.</summary>
    public class CrestronString
    {
        readonly int maxLength;
        string value = "";

        public CrestronString(int maxLength, SplusObject owner)
        {
            this.maxLength = maxLength;
        }

        public CrestronString(CrestronStringEncoding encoding, int maxLength, SplusObject owner) : this(maxLength, owner) { }

        public void UpdateValue(string value)
        {
            this.value = value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        public override string ToString() { return value; }
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject owner) { }

        public void PopulateCustomAttributeList(bool value) { }
    }

    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int index, bool a, bool b) { }
    }
}

namespace Crestron.Logos.SplusObjects
{
    using Crestron.Logos.SplusLibrary;

    public abstract class SplusObject
    {
        public readonly string InstanceName;
        public readonly Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        public readonly Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        public readonly Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        public readonly Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        public readonly Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        public readonly Dictionary<uint, object> m_ParameterList = new Dictionary<uint, object>();
        protected SplusStructureBase NVRAM;

        protected SplusObject(string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType)
        {
            this.InstanceName = InstanceName;
        }

        public abstract void LogosSimplSharpInitialize();
        public abstract void LogosSplusInitialize();
        public abstract object FunctionMain(object __obj__);

        protected SplusExecutionContext SplusFunctionMainStartCode() { return new SplusExecutionContext(); }
        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args) { return new SplusExecutionContext(); }
        protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode() { return new SplusExecutionContext(); }

        /// <summary>Reports the exception with this module's name; the module goes on.</summary>
        protected void ObjectCatchHandler(Exception e)
        {
            ErrorLog.Error("Exception in {0}: {1}", InstanceName, e.Message);
        }

        protected void ObjectFinallyHandler() { }
        protected void ObjectFinallyHandler(SignalEventArgs args) { }

        /// <summary>Returns at once: the host calls FunctionMain only once every module is initialized.</summary>
        protected void WaitForInitializationComplete() { }

        protected void Trace(string format, params object[] args)
        {
            CrestronConsole.PrintLine(format, args);
        }
    }

    public class SignalEventArgs : EventArgs
    {
    }

    public class InputChangeHandlerWrapper
    {
        readonly Func<object, object> handler;

        public InputChangeHandlerWrapper(Func<object, object> handler, bool option)
        {
            this.handler = handler;
        }

        internal static void Fire(List<InputChangeHandlerWrapper> handlers)
        {
            foreach (InputChangeHandlerWrapper wrapper in handlers)
                wrapper.handler(new SignalEventArgs());
        }
    }

    public class DigitalInput
    {
        public readonly List<InputChangeHandlerWrapper> OnDigitalChange = new List<InputChangeHandlerWrapper>();
        public readonly List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();

        public DigitalInput(uint index, SplusObject owner) { }

        public ushort Value { get; private set; }

        /// <summary>Any value but 0 is 1. Change handlers run on each change, push handlers when it goes to 1.</summary>
        public void Set(ushort value)
        {
            value = (ushort)(value == 0 ? 0 : 1);
            if (value == Value)
                return;
            Value = value;
            InputChangeHandlerWrapper.Fire(OnDigitalChange);
            if (value == 1)
                InputChangeHandlerWrapper.Fire(OnDigitalPush);
        }
    }

    public class AnalogInput
    {
        public readonly List<InputChangeHandlerWrapper> OnAnalogChange = new List<InputChangeHandlerWrapper>();

        public AnalogInput(uint index, SplusObject owner) { }

        public ushort UshortValue { get; private set; }

        public void Set(ushort value)
        {
            UshortValue = value;
            InputChangeHandlerWrapper.Fire(OnAnalogChange);
        }
    }

    public class StringInput
    {
        public readonly List<InputChangeHandlerWrapper> OnSerialChange = new List<InputChangeHandlerWrapper>();
        readonly CrestronString value;

        public StringInput(uint index, int maxLength, SplusObject owner)
        {
            value = new CrestronString(maxLength, owner);
        }

        public void Set(string value)
        {
            this.value.UpdateValue(value);
            InputChangeHandlerWrapper.Fire(OnSerialChange);
        }

        public override string ToString() { return value.ToString(); }
    }

    /// <summary>An output of a module; each time it is set, Changed tells the host.</summary>
    public abstract class OutputSignal
    {
        ushort value;

        public event Action<ushort> Changed;

        public ushort Value
        {
            get { return value; }
            set { this.value = value; if (Changed != null) Changed(value); }
        }
    }

    public class DigitalOutput : OutputSignal
    {
        public DigitalOutput(uint index, SplusObject owner) { }
    }

    public class AnalogOutput : OutputSignal
    {
        public AnalogOutput(uint index, SplusObject owner) { }
    }

    public class UShortParameter
    {
        public UShortParameter(uint index, SplusObject owner) { }

        public ushort Value { get; set; }
    }

    public class StringParameter
    {
        public StringParameter(uint index, SplusObject owner) { }

        public string Value { get; set; }

        public override string ToString() { return Value; }
    }

    public class SocketInfo
    {
        public SocketInfo(int count, SplusObject owner) { }

        public bool ResolveHostName { get; set; }
    }

    public static class InitialParametersClass
    {
        public static bool ResolveHostName { get; set; }
    }
}
