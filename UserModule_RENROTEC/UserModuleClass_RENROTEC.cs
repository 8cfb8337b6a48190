/*
 * Turns a push on the CONNECT input into a routing command for a Crestron control program: the
 * receiver, transmitter and mode numbers set as module parameters go out on three analog outputs,
 * and the JOIN output is pulsed. CONNECTION_FB stays high while the command is held.
 * LogosSplusInitialize builds and registers every signal and attaches the push handler. If
 * RESETTIME is non-zero, the handler waits that long and then clears all outputs; if it is zero,
 * the values stay latched until the next push.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_RENROTEC
{
    public class UserModuleClass_RENROTEC : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Each signal kind is numbered separately, so index 0 recurs across inputs, digital
        /// outputs and analog outputs, while the parameters use 10 to 13. Each number is the key
        /// under which LogosSplusInitialize stores that signal.
        /// </summary>
        const uint CONNECT__DigitalInput__ = 0;
        const uint CONNECTION_FB__DigitalOutput__ = 0;
        const uint JOIN__DigitalOutput__ = 1;
        const uint RECEIVER__AnalogSerialOutput__ = 0;
        const uint TRANSMITTER__AnalogSerialOutput__ = 1;
        const uint MODE__AnalogSerialOutput__ = 2;
        const uint RECEIVERID__Parameter__ = 10;
        const uint TRANSMITTERID__Parameter__ = 11;
        const uint TYPE__Parameter__ = 12;
        const uint RESETTIME__Parameter__ = 13;
        
        DigitalInput CONNECT;
        DigitalOutput CONNECTION_FB;
        DigitalOutput JOIN;
        AnalogOutput RECEIVER;
        AnalogOutput TRANSMITTER;
        AnalogOutput MODE;
        UShortParameter RECEIVERID;
        UShortParameter TRANSMITTERID;
        UShortParameter TYPE;
        UShortParameter RESETTIME;
        /// <summary>
        /// Holds no fields, so the module keeps nothing in nonvolatile memory, but an instance is
        /// still built and assigned to NVRAM.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base ( __caller__ ) { }
        }
        
        SplusNVRAM _SplusNVRAM = null;
        /// <summary>
        /// Wraps CEvent so each call returns 1 or 0 in place of a bool, giving integer results the
        /// S+ runtime can use.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() : base() {}
            public new void Close() { base.Close(); }
            
            public new int Reset() 
            	{ return (base.Reset() == true) ? 1 : 0; }
            
            public new int Set() 
            	{ return (base.Set() == true) ? 1 : 0; }
            
            public new int Wait( int timeOutInMs ) 
            	{ return (base.Wait( timeOutInMs ) == true) ? 1 : 0; }       
            
        }
        
        /// <summary>
        /// Turns the mutex wait result into 1 or 0 in the same way as the event wrapper.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() : base() {}
            public new void Close() { base.Close(); }
            
            public new void ReleaseMutex() 
            	{ base.ReleaseMutex(); }
            
            public new int WaitForMutex()
            	{ return (base.WaitForMutex() == true) ? 1 : 0; }
        }
        
         /// <summary>
         /// Gives back 1 for null and 0 otherwise, as an integer flag.
         /// </summary>
         public int IsNull( object obj )
            { return (obj == null) ? 1 : 0; }
            
        /// <summary>
        /// Runs for each CONNECT push and returns the module itself. Any exception goes to
        /// ObjectCatchHandler, and ObjectFinallyHandler always ends the event.
        /// </summary>
        object CONNECT_OnPush_0 ( object __EventInfo__ )
        { 
            SignalEventArgs __InEventInfo__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode( __InEventInfo__ );
                // Writes the three parameter values to the trace output before any output changes.
                Trace( "Switching transmitter: {0:d} to recv: {1:d} using mode {2:d}", TRANSMITTERID  .Value, RECEIVERID  .Value, TYPE  .Value);
                CONNECTION_FB  .Value = 1 ; 
                RECEIVER  .Value = RECEIVERID  .Value ; 
                TRANSMITTER  .Value = TRANSMITTERID  .Value ; 
                MODE  .Value = TYPE  .Value ; 
                // The pulse comes after all three analog outputs are written, so whatever reads
                // JOIN finds the new values already in place.
                Functions.Pulse ( 1, JOIN ) ; 
                // A RESETTIME of 0 skips the clearing step. For example, RECEIVERID 3,
                // TRANSMITTERID 5 and TYPE 1 then stay on the outputs with feedback high.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( RESETTIME  .Value != 0 ) )  ) ) 
                    { 
                    // Holds this event's thread for RESETTIME before the outputs are zeroed and
                    // the feedback drops.
                    Functions.Delay ( RESETTIME  .Value ) ; 
                    RECEIVER  .Value = 0 ; 
                    TRANSMITTER  .Value = 0 ; 
                    MODE  .Value = 0 ; 
                    CONNECTION_FB  .Value = 0 ; 
                    } 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __InEventInfo__ ); }
            return this;
            
        }
        
    /// <summary>
    /// Only waits for initialization to finish. All the work happens in the CONNECT push handler.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
            
            WaitForInitializationComplete ( ) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( ); }
        return __obj__;
        
        }
        
    /// <summary>
    /// Each signal is created with its index and added to the list for its kind under the same key.
    /// The push handler is attached only once CONNECT exists.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        CONNECT  = new DigitalInput( CONNECT__DigitalInput__, this );
        m_DigitalInputList.Add( CONNECT__DigitalInput__, CONNECT );
        
        CONNECTION_FB  = new DigitalOutput( CONNECTION_FB__DigitalOutput__, this );
        m_DigitalOutputList.Add( CONNECTION_FB__DigitalOutput__, CONNECTION_FB );
        
        JOIN  = new DigitalOutput( JOIN__DigitalOutput__, this );
        m_DigitalOutputList.Add( JOIN__DigitalOutput__, JOIN );
        
        RECEIVER  = new AnalogOutput( RECEIVER__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( RECEIVER__AnalogSerialOutput__, RECEIVER );
        
        TRANSMITTER  = new AnalogOutput( TRANSMITTER__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( TRANSMITTER__AnalogSerialOutput__, TRANSMITTER );
        
        MODE  = new AnalogOutput( MODE__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( MODE__AnalogSerialOutput__, MODE );
        
        RECEIVERID = new UShortParameter( RECEIVERID__Parameter__, this );
        m_ParameterList.Add( RECEIVERID__Parameter__, RECEIVERID );
        
        TRANSMITTERID = new UShortParameter( TRANSMITTERID__Parameter__, this );
        m_ParameterList.Add( TRANSMITTERID__Parameter__, TRANSMITTERID );
        
        TYPE = new UShortParameter( TYPE__Parameter__, this );
        m_ParameterList.Add( TYPE__Parameter__, TYPE );
        
        RESETTIME = new UShortParameter( RESETTIME__Parameter__, this );
        m_ParameterList.Add( RESETTIME__Parameter__, RESETTIME );
        
        
        CONNECT.OnDigitalPush.Add( new InputChangeHandlerWrapper( CONNECT_OnPush_0, false ) );
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        // Hands the empty structure to the base class as its nonvolatile storage.
        NVRAM = _SplusNVRAM;
        
    }
    
    public override void LogosSimplSharpInitialize()
    {
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding straight to the base class.
    /// </summary>
    public UserModuleClass_RENROTEC ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
}
}
