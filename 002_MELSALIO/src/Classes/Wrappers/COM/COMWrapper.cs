using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace MELSALIO.Classes.Wrappers.COM {
	/// <summary>
	/// Late-bound view of a COM object through an interface: each call of the interface goes to the
	/// object's IDispatch by name. "get_X" and "set_X" read and write the property X (with any
	/// arguments as its index), every other method is invoked under its own name.
	/// </summary>
	public class COMWrapper : RealProxy {
		private object m_oTarget = null;

		private COMWrapper( object oTarget, Type tpInterface ) : base( tpInterface ) {
			m_oTarget = oTarget;
		}

		/// <summary>
		/// Returns an object implementing tpInterface; throws when there is no object to wrap.
		/// </summary>
		public static object Wrap( object comObj, Type tpInterface ) {
			if ( null == comObj )
				throw new ArgumentNullException( "comObj" );
			return new COMWrapper( comObj, tpInterface ).GetTransparentProxy();
		}

		public override IMessage Invoke( IMessage oMessage ) {
			IMethodCallMessage oCall = (IMethodCallMessage)oMessage;
			string strName = oCall.MethodName;
			BindingFlags eFlags = BindingFlags.InvokeMethod;
			if ( strName.StartsWith( "get_" ) ) {
				eFlags = BindingFlags.GetProperty;
				strName = strName.Substring( 4 );
			} else if ( strName.StartsWith( "set_" ) ) {
				eFlags = BindingFlags.SetProperty;
				strName = strName.Substring( 4 );
			}
			try {
				object oResult = m_oTarget.GetType().InvokeMember( strName, eFlags, null, m_oTarget, oCall.Args );
				return new ReturnMessage( oResult, null, 0, oCall.LogicalCallContext, oCall );
			} catch ( TargetInvocationException e ) {
				return new ReturnMessage( e.InnerException, oCall );
			} catch ( Exception e ) {
				return new ReturnMessage( e, oCall );
			}
		}
	}
}
