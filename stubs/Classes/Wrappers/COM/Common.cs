// Stand-in for the COM ProgId lookup (Classes/Wrappers/COM/Common.cs, Type.GetTypeFromProgID), compiled off
// Windows, where Mono has no unmanaged activation. The class registered under a ProgId is the managed class
// of this program that declares it with [ProgId] (the stand-in controls in stubs/); its CLSID is that
// class's [Guid]. An unknown ProgId throws, as GetTypeFromProgID(..., true) does.
using System;
using System.Runtime.InteropServices;

namespace MELSALIO.Classes.Wrappers.COM {
	// Поддержка COM
	public class Common {
		// Получить ClsID компонента по его ProgId
		public static string GetClsidFromProgId( string strProgid ) {
			foreach ( Type tp in typeof( Common ).Assembly.GetTypes() )
				foreach ( ProgIdAttribute a in tp.GetCustomAttributes( typeof( ProgIdAttribute ), false ) )
					if ( a.Value == strProgid )
						return tp.GUID.ToString( "D" );
			throw new COMException( "Class not registered: " + strProgid );
		}
	}
}
