using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSALIO.Classes.Localization;
using System.IO;
using MELSALIO.Explorer.Classes;
using MELSALIO.MediaPlayer.Classes.Packages;

namespace MELSALIO.MediaPlayer.Applications {
	// Точка входа в приложение
	static class MediaPlayer {
		// Здесь все начинается
		[STAThread]
		static void Main( string[] arParams ) {
			// Отлавливаем глобальные неожиданности
			try {
				// Отрисовывать инплейс, как положено
				Application.EnableVisualStyles();
				// This must run before any window is created, otherwise Windows Forms throws.
				Application.SetCompatibleTextRenderingDefault(false);

				// Устанавливаем рабочие директории, чтобы динамически загружать
				// библиотеки кодеков из них
				SetCodecPaths();


				// Загрузка настроек
				Classes.Options.Main.FromXmlFile( Application.ExecutablePath + ".Options" );

				// Инициализация языковых файлов
				Localizer.LoadLanguages( Classes.Options.Main.Language );


				// Разносим пакет по каталогам
				MELSALIO.MediaPlayer.Classes.Packages.PackageFile pf = new PackageFile();
				// Package files are unpacked before the main window opens so the player finds them
				// at startup.
				pf.Install( Common.TemporaryPathApp );


				// Если какая-то херня с кодеками
				bool bShowCodecs = ParamIsAvailable( arParams, "ShowCodecs" );
				// Command-line switches are matched without regard to case.
				if ( bShowCodecs )
					MessageBox.Show( "A" );

                // Запускаем плеер 
                Application.Run( new Forms.FormMain() );
				
				
				// Сохраняем настройки
				Classes.Options.Main.ToXmlFile( Application.ExecutablePath + ".Options" );
			}
			catch ( Exception e ) {
				// Выводим ошибку
				MessageBox.Show( "Application Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

			// Т.к. библиотеки динамические, необходимо обеспечить их правильное отключение
			Classes.Options.Main.LibraryLoadFileInfo = false;
		}
		
		
		// Параметры системы
		private static void SetCodecPaths() {
			try {
				// Если директория Codecs нет, то уходим
				if ( !Directory.Exists( Application.StartupPath + "\\Codecs" ) )
					return;

				// Будем обрабатывать рекурсивно целую кучу директорий
				List<string> arDirs = new List<string>();
				// The list grows while it is read, giving a breadth-first walk over every folder
				// below Codecs.
				arDirs.Add( Application.StartupPath + "\\Codecs" );
				
				// Строка для путей
				string sDirs = "";
				
				// В цикле ищем рекурсивнно
				for ( int i = 0; i < arDirs.Count; i++ ) {
					try {
						// Each folder is prefixed with a separator, so the joined string appends
						// directly to PATH.
						sDirs += ";" + arDirs[ i ];
						string[] arSubdirs = Directory.GetDirectories( arDirs[ i ] );
						if ( null != arSubdirs && arSubdirs.Length > 0 )
							arDirs.AddRange( arSubdirs );
					}
					catch {
					}
				}
				
				// Получаем PATH
				string sPath = Environment.GetEnvironmentVariable( "PATH", EnvironmentVariableTarget.Process );
				if ( null == sPath )
					sPath = "";
					
				// Добавляем PATH для процесса
				Environment.SetEnvironmentVariable( "PATH", sPath + sDirs, EnvironmentVariableTarget.Process );
			}
			catch {
			}
		}
		
		
		// Проверка параметра
		private static bool ParamIsAvailable( string[] arParams, string sParam ) {
			// Проверяем каждый параметр
			foreach ( string sValue in arParams ) {
				// Если такой параметр переданный - запоминаем его
				if ( String.Compare( sValue, sParam, true ) == 0 )
					return true;
			}
			return false;
		}
	}
}
