using System;
using MELSALIO.Imports;

namespace MELSALIO.Classes.Wrappers.COM {
	// Регистрация COM-компонентов
	public class RegSvr32 {
		// Регистрация
		static public bool Register( string strFilePath, string strTypeLibGUID ) {
			// An empty or null TypeLib GUID skips the registry check and always calls the
			// registration entry point.
			if ( null == strTypeLibGUID || strTypeLibGUID.Length < 1 )
				return Register( strFilePath );
			else {
				// Попробуем сначала определить регистрировался ли компонент
				if ( IsTypeLibGUIDExists( strTypeLibGUID ) )
					return true;
				else
					return Register( strFilePath );					
			}
		}
		
		
		// Регистрация
		static public bool Register( string strFilePath ) {
			return Process( strFilePath, true );
		}
		
		// Удалить регистрацию
		static public bool Unregister( string strFilePath ) {
			return Process( strFilePath, false );
		}
		
		
		// Обработка
		static private bool Process( string strFilePath, bool bRegister ) {
			// Both pointers start as zero so the finally block frees the library only when
			// LoadLibrary actually succeeded.
			IntPtr dllInst = IntPtr.Zero;
			IntPtr ptrRegSvr = IntPtr.Zero;
			try {
				// Загрузить библиотеку
				dllInst = Kernel32.LoadLibrary( strFilePath );
				if ( IntPtr.Zero == dllInst )
					return false;
				
				// Получить DllRegisterServer
				if ( bRegister )
					ptrRegSvr = Kernel32.GetProcAddress( dllInst, "DllRegisterServer" );
				else
					ptrRegSvr = Kernel32.GetProcAddress( dllInst, "DllUnregisterServer" );
				if ( IntPtr.Zero == ptrRegSvr )
					return false;

				// Вызвать DllRegisterServer
				return ( IntPtr.Zero == User32.CallWindowProc( ptrRegSvr, IntPtr.Zero, 0, IntPtr.Zero, IntPtr.Zero ) );
			}
			catch {
			}
			finally {
				// Освобождаем библиотеку
				if ( IntPtr.Zero != dllInst )
					Kernel32.FreeLibrary( dllInst );
			}
			// Reached only when an exception was swallowed; the early returns inside try still run
			// the finally block first.
			return false;
		}
		
		
		// Проверка регистрации библиотеки по её TypeLib-GUID
		private static bool IsTypeLibGUIDExists( string strGUID ) {
			// The TypeLib key is walked as TypeLib\{GUID}\version\lcid\win32, and only the win32
			// branch is checked.
			try {
				// Убеждаемся в правильности строки GUID
				if ( !strGUID.StartsWith( "{" ) )
					strGUID = "{" + strGUID;
				// Braces are added so a bare GUID like "1234-..." matches the registry key name
				// "{1234-...}".
				if ( !strGUID.EndsWith( "}" ) )
					strGUID += "}";
				
				// Ищем ключ по указанному GUID
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey( @"TypeLib\" + strGUID, false );
				// Если ключ не найден, сообщаем
				if ( null == rk )
					return false;
					
				// Получаем список подключей
				string[] arKeyNames = rk.GetSubKeyNames();
				// Если список не инициализирован...
				if ( null == arKeyNames || arKeyNames.Length < 1 ) {
					rk.Close();
					return false;
				}

				// Перебираем подключи
				for ( int i = 0; i < arKeyNames.Length; i++ ) {
					// Открываем подключ на чтение
					Microsoft.Win32.RegistryKey rk2 = rk.OpenSubKey( arKeyNames[i], false );
					// Если ключ не инициализирован...
					if ( null == rk2 )
						continue;
						
					// Работаем
					string[] arKeyNames2 = rk2.GetSubKeyNames();
					if ( null == arKeyNames2 || arKeyNames2.Length < 1 ) {
						rk2.Close();
						continue;
					}
					for ( int j = 0; j < arKeyNames2.Length; j++ ) {
						Microsoft.Win32.RegistryKey rk3 = rk2.OpenSubKey( arKeyNames2[j], false );
						if ( null == rk3 )
							continue;
						try {
							// Получаем версию 32-битную версию директории
							Microsoft.Win32.RegistryKey rk4 = rk3.OpenSubKey( "win32", false );
							// Если ключ не инициализирован...
							if ( null == rk4 ) {
								rk3.Close();
								continue;
							}
							// Получаем строку по умолчанию
							string[] arValues = rk4.GetValueNames();
							if ( null == arValues || arValues.Length < 1 ) {
								rk4.Close();
								rk3.Close();
								continue;
							}
							// Получаем все допустимые пути
							for ( int k = 0; k < arValues.Length; k++ ) {
								try {
									// A non-string value makes the cast throw; the inner catch
									// skips just that value and keeps looking.
									string s = (string)rk4.GetValue( arValues[k] );
									if ( null == s || s.Length < 1 )
										continue;
									// A registration counts as present only if some registered
									// win32 path points to an existing file, so stale entries
									// cause re-registration.
									if ( System.IO.File.Exists( s ) ) {
										rk4.Close();
										rk3.Close();
										rk2.Close();
										rk.Close();
										return true;
									}
								}
								catch {
								}
							}
							rk4.Close();
						}
						catch {
						}
						rk3.Close();
					}
					rk2.Close();
				}
				rk.Close();
				// Keys were found but none led to an existing file.
				return false;  // Не проверенно
			}
			catch {
				return false;  // Не найден
			}
		}
				
	}
}
