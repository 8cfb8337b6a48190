using System;
using System.Collections.Generic;
using System.Reflection;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using UserModule_BELRATRO_PROCESSOR;
using UserModule_RENROTEC;

namespace Example
{
    /// <summary>
    /// What the site's program does: creates the processor and the route preset, sets their
    /// parameters, wires each preset output to the processor input of the same name, and sets
    /// inputs by name.
    /// </summary>
    public class Site
    {
        readonly Dictionary<string, object> processor;
        readonly Dictionary<string, object> preset;

        /// <param name="output">called with the name and value of each output that is set</param>
        public Site(string ipAddress, ushort receiverId, ushort transmitterId, ushort type, ushort resetTime, Action<string, ushort> output)
        {
            UserModuleClass_BELRATRO_PROCESSOR processorModule = new UserModuleClass_BELRATRO_PROCESSOR("PROCESSOR", "1", CrestronStringEncoding.eEncodingASCII);
            processorModule.LogosSimplSharpInitialize();
            processorModule.LogosSplusInitialize();
            processor = Signals(processorModule);
            ((StringParameter)processor["IP_ADDRESS"]).Value = ipAddress;
            processorModule.FunctionMain(null);

            UserModuleClass_RENROTEC presetModule = new UserModuleClass_RENROTEC("PRESET", "2", CrestronStringEncoding.eEncodingASCII);
            presetModule.LogosSimplSharpInitialize();
            presetModule.LogosSplusInitialize();
            preset = Signals(presetModule);
            ((UShortParameter)preset["RECEIVERID"]).Value = receiverId;
            ((UShortParameter)preset["TRANSMITTERID"]).Value = transmitterId;
            ((UShortParameter)preset["TYPE"]).Value = type;
            ((UShortParameter)preset["RESETTIME"]).Value = resetTime;
            presetModule.FunctionMain(null);

            foreach (KeyValuePair<string, object> signal in preset)
            {
                string name = signal.Key;
                if (signal.Value is OutputSignal)
                    ((OutputSignal)signal.Value).Changed += value => { output(name, value); Set(processor, name, value.ToString()); };
            }
        }

        /// <summary>
        /// Sets the input of that name on whichever module has it: a digital or analog input
        /// takes a number, a serial input the text. Returns false when neither has it.
        /// </summary>
        public bool Set(string name, string value)
        {
            return Set(processor, name, value) || Set(preset, name, value);
        }

        static bool Set(Dictionary<string, object> module, string name, string value)
        {
            object input;
            module.TryGetValue(name, out input);
            if (input is DigitalInput)
                ((DigitalInput)input).Set(ushort.Parse(value));
            else if (input is AnalogInput)
                ((AnalogInput)input).Set(ushort.Parse(value));
            else if (input is StringInput)
                ((StringInput)input).Set(value);
            else
                return false;
            return true;
        }

        /// <summary>
        /// The module's inputs, outputs and parameters by name. The compiled module names each
        /// index constant NAME__Kind__, and registers the signal under that index.
        /// </summary>
        static Dictionary<string, object> Signals(SplusObject module)
        {
            Dictionary<string, object> signals = new Dictionary<string, object>();
            foreach (FieldInfo field in module.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                int at = field.Name.IndexOf("__");
                if (!field.IsLiteral || at < 0)
                    continue;
                string name = field.Name.Substring(0, at);
                uint index = (uint)field.GetValue(null);
                switch (field.Name.Substring(at))
                {
                    case "__DigitalInput__": signals[name] = module.m_DigitalInputList[index]; break;
                    case "__AnalogSerialInput__": signals[name] = module.m_AnalogInputList.ContainsKey(index) ? (object)module.m_AnalogInputList[index] : module.m_StringInputList[index]; break;
                    case "__DigitalOutput__": signals[name] = module.m_DigitalOutputList[index]; break;
                    case "__AnalogSerialOutput__": signals[name] = module.m_AnalogOutputList[index]; break;
                    case "__Parameter__": signals[name] = module.m_ParameterList[index]; break;
                }
            }
            return signals;
        }
    }
}
