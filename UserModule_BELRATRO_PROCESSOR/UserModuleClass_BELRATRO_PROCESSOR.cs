/*
 * Bridges Crestron SIMPL+ signals to a BelraTro.ACM200 device object, turning each input event
 * into one call on that object. LogosSimplSharpInitialize creates DEVICE, and LogosSplusInitialize
 * creates the signal objects, registers them by index and attaches one handler per triggering
 * input. FunctionMain then fills the MODES and PARITY tables, calls DEVICE.init with the
 * IP_ADDRESS parameter and registers UPDATESTATE as the connect callback. The RECEIVER,
 * TRANSMITTER, MODE and VIDEOWALL analogs have no handlers of their own and are read at event time
 * as addresses or selectors, so they must be set before the input that sends the command.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_BELRATRO_PROCESSOR
{
    /// <summary>
    /// Each handler returns `this` and runs inside the framework's start and finally calls. Any
    /// exception thrown by DEVICE is passed to ObjectCatchHandler, so a failed call stops that one
    /// event and does not stop the module.
    /// </summary>
    public class UserModuleClass_BELRATRO_PROCESSOR : SplusObject
    {
        /// <summary>
        /// This field is static, so one lock object is shared by every instance of this module in
        /// the program.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Digital inputs are numbered 0 to 14. Each index is the key used with m_DigitalInputList
        /// in LogosSplusInitialize, so the order here sets each signal's position on the module.
        /// </summary>
        private const uint JOIN__DigitalInput__ = 0;
        private const uint RECEIVER_CEC__DigitalInput__ = 1;
        private const uint FAST_SWITCHING__DigitalInput__ = 2;
        private const uint HDR__DigitalInput__ = 3;
        private const uint STRETCH__DigitalInput__ = 4;
        private const uint HDCP_MANAGE__DigitalInput__ = 5;
        private const uint MATRIX_MODE__DigitalInput__ = 6;
        private const uint VIDEO_WALL_MODE__DigitalInput__ = 7;
        private const uint TRANSMITTER_CEC__DigitalInput__ = 8;
        private const uint HDMI_AUDIO__DigitalInput__ = 9;
        private const uint ANALOG_AUDIO__DigitalInput__ = 10;
        private const uint AUTO_AUDIO__DigitalInput__ = 11;
        private const uint REBOOT_RECEVIER__DigitalInput__ = 12;
        private const uint REBOOT_TRANSMITTER__DigitalInput__ = 13;
        private const uint IR_PORT__DigitalInput__ = 14;
        /// <summary>
        /// Analog and string inputs share one index sequence: 0 to 7 are analogs and 8 to 10 are
        /// strings. Inserting a new analog therefore means renumbering the string inputs after it.
        /// </summary>
        private const uint ROTATE__AnalogSerialInput__ = 0;
        private const uint SCALER__AnalogSerialInput__ = 1;
        private const uint EDID__AnalogSerialInput__ = 2;
        private const uint VIDEOWALLCONFIG__AnalogSerialInput__ = 3;
        private const uint RECEIVER__AnalogSerialInput__ = 4;
        private const uint TRANSMITTER__AnalogSerialInput__ = 5;
        private const uint MODE__AnalogSerialInput__ = 6;
        private const uint VIDEOWALL__AnalogSerialInput__ = 7;
        private const uint VIDEOWALLGROUP__AnalogSerialInput__ = 8;
        private const uint RECEIVERRS232__AnalogSerialInput__ = 9;
        private const uint TRANSMITTERRS232__AnalogSerialInput__ = 10;
        /// <summary>
        /// The value 10 is also used by TRANSMITTERRS232. It does not clash, because parameters are
        /// keyed in m_ParameterList and string inputs in m_StringInputList.
        /// </summary>
        private const uint IP_ADDRESS__Parameter__ = 10;
        
        
        DigitalInput JOIN;
        DigitalInput RECEIVER_CEC;
        DigitalInput FAST_SWITCHING;
        DigitalInput HDR;
        DigitalInput STRETCH;
        DigitalInput HDCP_MANAGE;
        DigitalInput MATRIX_MODE;
        DigitalInput VIDEO_WALL_MODE;
        DigitalInput TRANSMITTER_CEC;
        DigitalInput HDMI_AUDIO;
        DigitalInput ANALOG_AUDIO;
        DigitalInput AUTO_AUDIO;
        DigitalInput REBOOT_RECEVIER;
        DigitalInput REBOOT_TRANSMITTER;
        DigitalInput IR_PORT;
        AnalogInput ROTATE;
        AnalogInput SCALER;
        AnalogInput EDID;
        AnalogInput VIDEOWALLCONFIG;
        /// <summary>
        /// This value is the receiver number sent with every receiver-side command (CEC OUT, fast
        /// switching, HDR, stretch, HDCP, mode, rotate, scaler, RS232 OUT and reboot). Changing it
        /// sends nothing by itself.
        /// </summary>
        AnalogInput RECEIVER;
        /// <summary>
        /// This value is the transmitter number sent with join, CEC IN, audio, EDID, RS232 IN and
        /// transmitter reboot. Like RECEIVER, changing it sends nothing by itself.
        /// </summary>
        AnalogInput TRANSMITTER;
        /// <summary>
        /// This value selects an entry of MODES when JOIN is pushed. Only 0 to 6 have entries.
        /// </summary>
        AnalogInput MODE;
        /// <summary>
        /// This value is read by the VIDEOWALLCONFIG and VIDEOWALLGROUP handlers. Changing
        /// VIDEOWALL alone sends no command.
        /// </summary>
        AnalogInput VIDEOWALL;
        /// <summary>
        /// This input is created with a capacity of one character in LogosSplusInitialize.
        /// </summary>
        StringInput VIDEOWALLGROUP;
        StringInput RECEIVERRS232;
        StringInput TRANSMITTERRS232;
        BelraTro.ACM200 DEVICE;
        StringParameter IP_ADDRESS;
        /// <summary>
        /// RECVDATA and TRANSDATA are ASCII strings created with a 4096-character capacity.
        /// </summary>
        CrestronString RECVDATA;
        CrestronString TRANSDATA;
        /// <summary>
        /// PARITY holds three one-character entries, and MODES holds seven three-character entries.
        /// Both are filled in FunctionMain before DEVICE.init is called.
        /// </summary>
        CrestronString [] PARITY;
        CrestronString [] MODES;
        /// <summary>
        /// This structure declares no members, so the module keeps nothing in nonvolatile memory.
        /// It exists to be assigned to NVRAM at the end of LogosSplusInitialize.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
            
        }
        
        SplusNVRAM _SplusNVRAM = null;
        
        /// <summary>
        /// These wrappers convert the base class's boolean results to 1 or 0, so SIMPL+-style
        /// integer tests can use them. Wait returns 1 if the event was signalled within timeOutInMs
        /// and 0 otherwise.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() : base() {}
            public void Close() { base.Close(); }
            public int Reset() { return base.Reset() ? 1 : 0; }
            public int Set() { return base.Set() ? 1 : 0; }
            public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
        /// <summary>
        /// WaitForMutex returns 1 when the mutex is acquired and 0 otherwise, again mapping a bool
        /// onto the integer convention.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() : base() {}
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        /// <summary>
        /// IsNull follows the same convention and returns 1 for null and 0 for any other object.
        /// </summary>
        public int IsNull( object obj ) 
        {
            return (obj == null) ? 1 : 0;
        }
        
        /// <summary>
        /// FunctionMain calls this after DEVICE.init. It hands UPDATESTATE to DEVICE as its
        /// OnConnected delegate, so the callback is attached only once the device has been given
        /// its address.
        /// </summary>
        private void INIT ( SplusExecutionContext __context__ ) 
        { 
            __context__.SourceCodeLine = 119;
            DEVICE . OnConnected = new BelraTro.ConnectedFunction( UPDATESTATE ) ; 
        }
        
        /// <summary>
        /// DEVICE invokes this method, not a signal event, so it sets up its context with the
        /// delegate start routine instead of SplusThreadStartCode. It has a finally block but no
        /// catch, so an exception from Trace reaches whatever code invoked the delegate.
        /// </summary>
        public void UPDATESTATE()
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                __context__.SourceCodeLine = 124;
                Trace( "OnConnected called") ; 
            }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// The handler fires on the rising edge of JOIN only. It reads TRANSMITTER, RECEIVER and MODE
    /// as they stand at that moment. For example, TRANSMITTER=3, RECEIVER=5 and MODE=1 trace and
    /// then send SetMode(5,"MX") followed by Join(3,5,"VFR").
    /// </summary>
    object JOIN_OnPush_0 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 133;
            // MODE must be 0 to 6 to index MODES. A larger value throws here, before either DEVICE
            // call, and the exception ends in ObjectCatchHandler, so nothing is sent.
            Trace( "JOIN:: trans: {0:d}, recv: {1:d}, mode: {2}", TRANSMITTER  .UshortValue, RECEIVER  .UshortValue, MODES [ MODE  .UshortValue ]) ; 
            __context__.SourceCodeLine = 134;
            // The receiver is put into the same mode that MATRIX_MODE sets before every join, so a
            // join does not depend on MATRIX_MODE having been pushed first.
            DEVICE . SetMode ( RECEIVER  .UshortValue, "MX" ) ; 
            __context__.SourceCodeLine = 135;
            // ToString takes the text of the selected MODES entry, and Join receives it as a plain
            // string.
            DEVICE . Join ( TRANSMITTER  .UshortValue, RECEIVER  .UshortValue, MODES[ MODE  .UshortValue ].ToString() ) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
/// <summary>
/// The handler fires on both edges. RECEIVER_CEC.Value (1 or 0) is sent as the on or off state for
/// the receiver number. "OUT" marks the receiver side, and the transmitter handler sends "IN" with
/// TRANSMITTER.
/// </summary>
object RECEIVER_CEC_OnChange_1 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 139;
        DEVICE . CEC ( "OUT", RECEIVER  .UshortValue, RECEIVER_CEC  .Value ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Like the CEC handler, this runs on every change and passes the new level of FAST_SWITCHING (1 or
/// 0) with the current RECEIVER number.
/// </summary>
object FAST_SWITCHING_OnChange_2 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 143;
        DEVICE . FastSwitching ( RECEIVER  .UshortValue, FAST_SWITCHING  .Value ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The HDR level is sent on both edges, always addressed to RECEIVER.
/// </summary>
object HDR_OnChange_3 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 147;
        DEVICE . HDR ( RECEIVER  .UshortValue, HDR  .Value ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The stretch level is sent on both edges to the current RECEIVER.
/// </summary>
object STRETCH_OnChange_4 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 151;
        DEVICE . Stretch ( RECEIVER  .UshortValue, STRETCH  .Value ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The HDCP management level is sent on both edges to the current RECEIVER.
/// </summary>
object HDCP_MANAGE_OnChange_5 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 155;
        DEVICE . HDCP_Manage ( RECEIVER  .UshortValue, HDCP_MANAGE  .Value ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// This handler fires on press only. Pressing it sends the same SetMode call that JOIN sends before
/// joining.
/// </summary>
object MATRIX_MODE_OnPush_6 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 159;
        DEVICE . SetMode ( RECEIVER  .UshortValue, "MX" ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The press sends "VW" instead of "MX" to the current RECEIVER. The mode stays as it is until
/// MATRIX_MODE or JOIN sends "MX" again.
/// </summary>
object VIDEO_WALL_MODE_OnPush_7 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 163;
        DEVICE . SetMode ( RECEIVER  .UshortValue, "VW" ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The handler fires on both edges and uses the transmitter side: "IN" plus the TRANSMITTER number.
/// </summary>
object TRANSMITTER_CEC_OnChange_8 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 169;
        DEVICE . CEC ( "IN", TRANSMITTER  .UshortValue, TRANSMITTER_CEC  .Value ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// HDMI_AUDIO, ANALOG_AUDIO and AUTO_AUDIO each send one fixed string to SetAudio for the current
/// TRANSMITTER. The last one pressed decides the setting.
/// </summary>
object HDMI_AUDIO_OnPush_9 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 173;
        DEVICE . SetAudio ( TRANSMITTER  .UshortValue, "AUDORG" ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// This handler fires on press only and sends the second of the three audio strings.
/// </summary>
object ANALOG_AUDIO_OnPush_10 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 177;
        DEVICE . SetAudio ( TRANSMITTER  .UshortValue, "AUDANA" ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// This handler fires on press only and sends the third audio string.
/// </summary>
object AUTO_AUDIO_OnPush_11 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 181;
        DEVICE . SetAudio ( TRANSMITTER  .UshortValue, "AUDAUTO" ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The reboot is sent on the rising edge only. Releasing the input does nothing.
/// </summary>
object REBOOT_RECEVIER_OnPush_12 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 185;
        // The first argument picks the kind of unit to reboot: 0 here for the receiver and 1 for
        // the transmitter handler below. The second argument is taken from RECEIVER.
        DEVICE . Reboot ( 0, RECEIVER  .UshortValue ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

object REBOOT_TRANSMITTER_OnPush_13 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 189;
        // Passing 1 as the first argument selects the transmitter.
        DEVICE . Reboot ( 1, TRANSMITTER  .UshortValue ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Only the level of IR_PORT is sent, with no receiver or transmitter number, and it is sent on
/// both edges.
/// </summary>
object IR_PORT_OnChange_14 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 193;
        DEVICE . IR ( IR_PORT  .Value ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The handler runs when ROTATE changes and sends only when the new value is one of four accepted
/// angles.
/// </summary>
object ROTATE_OnChange_15 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 197;
        // The nested conversions reduce to "not 0 and not 90 and not 180 and not 270". For
        // example, 45 makes all four tests true and gives the trace, while 90 fails the second
        // test and goes to Rotate.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt (ROTATE  .UshortValue != 0) ) && Functions.TestForTrue ( Functions.BoolToInt (ROTATE  .UshortValue != 90) )))&& Functions.TestForTrue ( Functions.BoolToInt (ROTATE  .UshortValue != 180) )))&& Functions.TestForTrue ( Functions.BoolToInt (ROTATE  .UshortValue != 270) )))  ) ) 
            { 
            __context__.SourceCodeLine = 198;
            Trace( "Invalid value for rotate. Must be 0, 90, 180 or 270") ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 200;
            // The angle is sent for the current RECEIVER, and a changed RECEIVER alone does not
            // resend it.
            DEVICE . Rotate ( RECEIVER  .UshortValue, ROTATE  .UshortValue ) ; 
            } 
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The handler runs when SCALER changes and forwards the value for the current RECEIVER if it
/// passes the check below.
/// </summary>
object SCALER_OnChange_16 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 204;
        // UshortValue cannot be negative, so this one upper check limits the value to 0 to 13. For
        // example, 14 is traced and not sent, while 13 is sent.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( SCALER  .UshortValue > 13 ))  ) ) 
            { 
            __context__.SourceCodeLine = 205;
            Trace( "Invalid value for scale. Must be between 0 and 13") ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 207;
            DEVICE . Scaler ( RECEIVER  .UshortValue, SCALER  .UshortValue ) ; 
            } 
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// EDID values are checked the same way, but the upper limit is 18.
/// </summary>
object EDID_OnChange_17 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 211;
        // A value of 19 or more is traced and dropped, and 0 to 18 is sent.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( EDID  .UshortValue > 18 ))  ) ) 
            { 
            __context__.SourceCodeLine = 212;
            Trace( "Invalid value for EDID. Must be between 0 and 18") ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 214;
            // EDID is the one analog setting addressed by TRANSMITTER rather than RECEIVER.
            DEVICE . EDID ( TRANSMITTER  .UshortValue, EDID  .UshortValue ) ; 
            } 
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The handler runs only when VIDEOWALLCONFIG changes. Its check also covers VIDEOWALL, so an
/// out-of-range VIDEOWALL blocks a valid configuration.
/// </summary>
object VIDEOWALLCONFIG_OnChange_18 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 218;
        // The OR makes the check fail if either value is 10 or more. For example, VIDEOWALL=3 with
        // VIDEOWALLCONFIG=12 traces and sends nothing.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt (VIDEOWALL  .UshortValue > 9 )) ) || Functions.TestForTrue ( Functions.BoolToInt (VIDEOWALLCONFIG  .UshortValue > 9 )))  ) ) 
            { 
            __context__.SourceCodeLine = 219;
            Trace( "Invalid value for videoWall or VideoWallConfig. Both must be between 0 and 9") ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 221;
            // No receiver number is passed here. The call carries only the wall and configuration
            // values.
            DEVICE . VideoWall ( VIDEOWALL  .UshortValue, VIDEOWALLCONFIG  .UshortValue ) ; 
            } 
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// This handler applies the same range check as VIDEOWALLCONFIG, then assigns the current RECEIVER
/// to a group.
/// </summary>
object VIDEOWALLGROUP_OnChange_19 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 225;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt (VIDEOWALL  .UshortValue > 9 )) ) || Functions.TestForTrue ( Functions.BoolToInt (VIDEOWALLCONFIG  .UshortValue > 9 )))  ) ) 
            { 
            __context__.SourceCodeLine = 226;
            Trace( "Invalid value for videoWall or VideoWallConfig. Both must be between 0 and 9") ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 228;
            // VIDEOWALLGROUP holds at most one character, so the group text passed here is empty
            // or a single character.
            DEVICE . VideoWallGroup ( VIDEOWALL  .UshortValue, VIDEOWALLCONFIG  .UshortValue, VIDEOWALLGROUP  .ToString() , RECEIVER  .UshortValue) ; 
            } 
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The incoming serial text, up to the 256 characters the input holds, is passed as a string to the
/// current RECEIVER with "OUT". The transmitter handler mirrors it with "IN".
/// </summary>
object RECEIVERRS232_OnChange_20 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 232;
        DEVICE . RS232 ( "OUT", RECEIVER  .UshortValue, RECEIVERRS232  .ToString() ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The text is sent to the TRANSMITTER side, so TRANSMITTER must already hold the target number
/// when the string arrives.
/// </summary>
object TRANSMITTERRS232_OnChange_21 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 236;
        DEVICE . RS232 ( "IN", TRANSMITTER  .UshortValue, TRANSMITTERRS232  .ToString() ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// The handler runs once at start-up. It fills the lookup tables, starts DEVICE and then attaches
/// the connect callback.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        __context__.SourceCodeLine = 247;
        // This call blocks until the framework reports that initialization is complete, so the
        // table writes and DEVICE.init below happen only after that.
        WaitForInitializationComplete ( ) ; 
        __context__.SourceCodeLine = 249;
        // Position in MODES is the value MODE must hold to pick an entry. For example, MODE=0
        // selects "FR" and MODE=6 selects "CFR". Each entry fits exactly in the three-character
        // capacity.
        MODES [ 0 ] . UpdateValue ( "FR"  ) ; 
        __context__.SourceCodeLine = 250;
        MODES [ 1 ] . UpdateValue ( "VFR"  ) ; 
        __context__.SourceCodeLine = 251;
        MODES [ 2 ] . UpdateValue ( "AFR"  ) ; 
        __context__.SourceCodeLine = 252;
        MODES [ 3 ] . UpdateValue ( "RFR"  ) ; 
        __context__.SourceCodeLine = 253;
        MODES [ 4 ] . UpdateValue ( "SFR"  ) ; 
        __context__.SourceCodeLine = 254;
        MODES [ 5 ] . UpdateValue ( "UFR"  ) ; 
        __context__.SourceCodeLine = 255;
        MODES [ 6 ] . UpdateValue ( "CFR"  ) ; 
        __context__.SourceCodeLine = 257;
        // PARITY gets three one-character entries at indexes 0 to 2, matching its capacity of one
        // character each.
        PARITY [ 0 ] . UpdateValue ( "n"  ) ; 
        __context__.SourceCodeLine = 258;
        PARITY [ 1 ] . UpdateValue ( "o"  ) ; 
        __context__.SourceCodeLine = 259;
        PARITY [ 2 ] . UpdateValue ( "e"  ) ; 
        __context__.SourceCodeLine = 262;
        // The connection is started once the tables are filled in. This ordering means a
        // JOIN arriving after a connection finds MODES populated.
        DEVICE . init ( IP_ADDRESS  .ToString() ) ; 
        __context__.SourceCodeLine = 263;
        // INIT then registers UPDATESTATE for the RS232 connection feedback.
        INIT ( __context__ ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    return __obj__; 
    }
    
/// <summary>
/// This method builds every signal object, registers it under its index constant and then attaches
/// the handlers. A signal must exist before a handler can be added to it.
/// </summary>
public override void LogosSplusInitialize()
{
    // The socket information supplies the host-name resolver stored in InitialParametersClass.
    SocketInfo __socketinfo__ = new SocketInfo( 1, this );
    InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
    _SplusNVRAM = new SplusNVRAM( this );
    
    // Capacities fixed here limit what the strings can hold. RECVDATA and TRANSDATA hold 4096
    // characters, PARITY entries hold 1 and MODES entries hold 3.
    RECVDATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 4096, this );
    TRANSDATA  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 4096, this );
    PARITY  = new CrestronString[ 3 ];
    for( uint i = 0; i < 3; i++ )
        PARITY [i] = new CrestronString( CrestronStringEncoding.eEncodingASCII, 1, this );
    MODES  = new CrestronString[ 7 ];
    for( uint i = 0; i < 7; i++ )
        MODES [i] = new CrestronString( CrestronStringEncoding.eEncodingASCII, 3, this );
    
    // Each input is registered in its list under the same index used to construct it. Reusing an
    // index within one list would make two signals compete for one key.
    JOIN = new DigitalInput( JOIN__DigitalInput__, this );
    m_DigitalInputList.Add( JOIN__DigitalInput__, JOIN );
    
    RECEIVER_CEC = new DigitalInput( RECEIVER_CEC__DigitalInput__, this );
    m_DigitalInputList.Add( RECEIVER_CEC__DigitalInput__, RECEIVER_CEC );
    
    FAST_SWITCHING = new DigitalInput( FAST_SWITCHING__DigitalInput__, this );
    m_DigitalInputList.Add( FAST_SWITCHING__DigitalInput__, FAST_SWITCHING );
    
    HDR = new DigitalInput( HDR__DigitalInput__, this );
    m_DigitalInputList.Add( HDR__DigitalInput__, HDR );
    
    STRETCH = new DigitalInput( STRETCH__DigitalInput__, this );
    m_DigitalInputList.Add( STRETCH__DigitalInput__, STRETCH );
    
    HDCP_MANAGE = new DigitalInput( HDCP_MANAGE__DigitalInput__, this );
    m_DigitalInputList.Add( HDCP_MANAGE__DigitalInput__, HDCP_MANAGE );
    
    MATRIX_MODE = new DigitalInput( MATRIX_MODE__DigitalInput__, this );
    m_DigitalInputList.Add( MATRIX_MODE__DigitalInput__, MATRIX_MODE );
    
    VIDEO_WALL_MODE = new DigitalInput( VIDEO_WALL_MODE__DigitalInput__, this );
    m_DigitalInputList.Add( VIDEO_WALL_MODE__DigitalInput__, VIDEO_WALL_MODE );
    
    TRANSMITTER_CEC = new DigitalInput( TRANSMITTER_CEC__DigitalInput__, this );
    m_DigitalInputList.Add( TRANSMITTER_CEC__DigitalInput__, TRANSMITTER_CEC );
    
    HDMI_AUDIO = new DigitalInput( HDMI_AUDIO__DigitalInput__, this );
    m_DigitalInputList.Add( HDMI_AUDIO__DigitalInput__, HDMI_AUDIO );
    
    ANALOG_AUDIO = new DigitalInput( ANALOG_AUDIO__DigitalInput__, this );
    m_DigitalInputList.Add( ANALOG_AUDIO__DigitalInput__, ANALOG_AUDIO );
    
    AUTO_AUDIO = new DigitalInput( AUTO_AUDIO__DigitalInput__, this );
    m_DigitalInputList.Add( AUTO_AUDIO__DigitalInput__, AUTO_AUDIO );
    
    REBOOT_RECEVIER = new DigitalInput( REBOOT_RECEVIER__DigitalInput__, this );
    m_DigitalInputList.Add( REBOOT_RECEVIER__DigitalInput__, REBOOT_RECEVIER );
    
    REBOOT_TRANSMITTER = new DigitalInput( REBOOT_TRANSMITTER__DigitalInput__, this );
    m_DigitalInputList.Add( REBOOT_TRANSMITTER__DigitalInput__, REBOOT_TRANSMITTER );
    
    IR_PORT = new DigitalInput( IR_PORT__DigitalInput__, this );
    m_DigitalInputList.Add( IR_PORT__DigitalInput__, IR_PORT );
    
    ROTATE = new AnalogInput( ROTATE__AnalogSerialInput__, this );
    m_AnalogInputList.Add( ROTATE__AnalogSerialInput__, ROTATE );
    
    SCALER = new AnalogInput( SCALER__AnalogSerialInput__, this );
    m_AnalogInputList.Add( SCALER__AnalogSerialInput__, SCALER );
    
    EDID = new AnalogInput( EDID__AnalogSerialInput__, this );
    m_AnalogInputList.Add( EDID__AnalogSerialInput__, EDID );
    
    VIDEOWALLCONFIG = new AnalogInput( VIDEOWALLCONFIG__AnalogSerialInput__, this );
    m_AnalogInputList.Add( VIDEOWALLCONFIG__AnalogSerialInput__, VIDEOWALLCONFIG );
    
    RECEIVER = new AnalogInput( RECEIVER__AnalogSerialInput__, this );
    m_AnalogInputList.Add( RECEIVER__AnalogSerialInput__, RECEIVER );
    
    TRANSMITTER = new AnalogInput( TRANSMITTER__AnalogSerialInput__, this );
    m_AnalogInputList.Add( TRANSMITTER__AnalogSerialInput__, TRANSMITTER );
    
    MODE = new AnalogInput( MODE__AnalogSerialInput__, this );
    m_AnalogInputList.Add( MODE__AnalogSerialInput__, MODE );
    
    VIDEOWALL = new AnalogInput( VIDEOWALL__AnalogSerialInput__, this );
    m_AnalogInputList.Add( VIDEOWALL__AnalogSerialInput__, VIDEOWALL );
    
    // VIDEOWALLGROUP is created with a capacity of 1 character, and the two RS232 inputs with 256
    // each.
    VIDEOWALLGROUP = new StringInput( VIDEOWALLGROUP__AnalogSerialInput__, 1, this );
    m_StringInputList.Add( VIDEOWALLGROUP__AnalogSerialInput__, VIDEOWALLGROUP );
    
    RECEIVERRS232 = new StringInput( RECEIVERRS232__AnalogSerialInput__, 256, this );
    m_StringInputList.Add( RECEIVERRS232__AnalogSerialInput__, RECEIVERRS232 );
    
    TRANSMITTERRS232 = new StringInput( TRANSMITTERRS232__AnalogSerialInput__, 256, this );
    m_StringInputList.Add( TRANSMITTERRS232__AnalogSerialInput__, TRANSMITTERRS232 );
    
    // IP_ADDRESS is the value that FunctionMain passes to DEVICE.init.
    IP_ADDRESS = new StringParameter( IP_ADDRESS__Parameter__, this );
    m_ParameterList.Add( IP_ADDRESS__Parameter__, IP_ADDRESS );
    
    
    // Inputs wired to OnDigitalPush fire only on the rising edge, while OnDigitalChange inputs
    // fire on both edges and pass the new level. The analog and serial inputs listed here are the
    // only ones whose changes trigger a send.
    JOIN.OnDigitalPush.Add( new InputChangeHandlerWrapper( JOIN_OnPush_0, false ) );
    RECEIVER_CEC.OnDigitalChange.Add( new InputChangeHandlerWrapper( RECEIVER_CEC_OnChange_1, false ) );
    FAST_SWITCHING.OnDigitalChange.Add( new InputChangeHandlerWrapper( FAST_SWITCHING_OnChange_2, false ) );
    HDR.OnDigitalChange.Add( new InputChangeHandlerWrapper( HDR_OnChange_3, false ) );
    STRETCH.OnDigitalChange.Add( new InputChangeHandlerWrapper( STRETCH_OnChange_4, false ) );
    HDCP_MANAGE.OnDigitalChange.Add( new InputChangeHandlerWrapper( HDCP_MANAGE_OnChange_5, false ) );
    MATRIX_MODE.OnDigitalPush.Add( new InputChangeHandlerWrapper( MATRIX_MODE_OnPush_6, false ) );
    VIDEO_WALL_MODE.OnDigitalPush.Add( new InputChangeHandlerWrapper( VIDEO_WALL_MODE_OnPush_7, false ) );
    TRANSMITTER_CEC.OnDigitalChange.Add( new InputChangeHandlerWrapper( TRANSMITTER_CEC_OnChange_8, false ) );
    HDMI_AUDIO.OnDigitalPush.Add( new InputChangeHandlerWrapper( HDMI_AUDIO_OnPush_9, false ) );
    ANALOG_AUDIO.OnDigitalPush.Add( new InputChangeHandlerWrapper( ANALOG_AUDIO_OnPush_10, false ) );
    AUTO_AUDIO.OnDigitalPush.Add( new InputChangeHandlerWrapper( AUTO_AUDIO_OnPush_11, false ) );
    REBOOT_RECEVIER.OnDigitalPush.Add( new InputChangeHandlerWrapper( REBOOT_RECEVIER_OnPush_12, false ) );
    REBOOT_TRANSMITTER.OnDigitalPush.Add( new InputChangeHandlerWrapper( REBOOT_TRANSMITTER_OnPush_13, false ) );
    IR_PORT.OnDigitalChange.Add( new InputChangeHandlerWrapper( IR_PORT_OnChange_14, false ) );
    ROTATE.OnAnalogChange.Add( new InputChangeHandlerWrapper( ROTATE_OnChange_15, false ) );
    SCALER.OnAnalogChange.Add( new InputChangeHandlerWrapper( SCALER_OnChange_16, false ) );
    EDID.OnAnalogChange.Add( new InputChangeHandlerWrapper( EDID_OnChange_17, false ) );
    VIDEOWALLCONFIG.OnAnalogChange.Add( new InputChangeHandlerWrapper( VIDEOWALLCONFIG_OnChange_18, false ) );
    VIDEOWALLGROUP.OnSerialChange.Add( new InputChangeHandlerWrapper( VIDEOWALLGROUP_OnChange_19, false ) );
    RECEIVERRS232.OnSerialChange.Add( new InputChangeHandlerWrapper( RECEIVERRS232_OnChange_20, false ) );
    TRANSMITTERRS232.OnSerialChange.Add( new InputChangeHandlerWrapper( TRANSMITTERRS232_OnChange_21, false ) );
    // The NVRAM structure is prepared and then exposed through NVRAM, even though it has no
    // members.
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
}

/// <summary>
/// DEVICE is created here. FunctionMain and every handler call it without a null check, so they
/// rely on this having run.
/// </summary>
public override void LogosSimplSharpInitialize()
{
    DEVICE  = new BelraTro.ACM200();
    
}

/// <summary>
/// The constructor only forwards the instance name, reference ID and encoding to SplusObject, and
/// all setup is done in the initialize overrides.
/// </summary>
public UserModuleClass_BELRATRO_PROCESSOR ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}

}
    
}
