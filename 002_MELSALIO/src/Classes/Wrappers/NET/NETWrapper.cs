using System;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing;

namespace MELSALIO.Classes.Wrappers.NET {
	// Обертка для объектов .NET
	public class NETWrapper {
		// Внутренние данные
		private object m_oObject = null;
		/// <summary>
		/// The type is read once in the constructor; if the object is null the exception is
		/// swallowed and every cache call returns -1.
		/// </summary>
		private Type m_oObjectType = null;
		/// <summary>
		/// Methods and property accessors share this list, so indices returned by CacheMethod and
		/// those stored in property points refer to the same list.
		/// </summary>
		private List<MethodInfo> m_arMethods = new List<MethodInfo>();
		/// <summary>
		/// X holds the getter index and Y the setter index in the method list, with -1 when that
		/// accessor is absent. Example: a read-write property cached after two methods gives X=2,
		/// Y=3.
		/// </summary>
		private List<Point> m_arProperties = new List<Point>();
				
		
		// Конструктор класса
		public NETWrapper( object oObject ) {
			try {
				// Очищаем кэш
				this.m_arMethods.Clear();
				// Устанавливаем внутренние данные
				this.m_oObject = oObject;
				this.m_oObjectType = oObject.GetType();
			}
			catch {
			}
		}


		// Закешировать метод	
		public int CacheMethod( string sName ) {
			return CacheMethod( sName, new Type[]{} );
		}
		
		// Закешировать метод	
		public int CacheMethod( string sName, Type oType ) {
			return CacheMethod( sName, new Type[]{ oType } );
		}

		// Закешировать метод	
		public int CacheMethod( string sName, Type oType1, Type oType2 ) {
			return CacheMethod( sName, new Type[]{ oType1, oType2 } );
		}
		// Закешировать метод	
		public int CacheMethod( string sName, Type[] arTypes ) {
			try {
				// Проверка
				if ( null == this.m_oObject )
					return -1;
					
				// Проверка типов аргументов
				if ( null == arTypes )
					arTypes = new Type[]{};
	
				// Получаем метод
				MethodInfo mi = this.m_oObjectType.GetMethod( sName, arTypes );
				// GetMethod matches only public members with exactly these parameter types, so a
				// wrong signature returns -1 rather than a near match.
				if ( null == mi )
					return -1;
					
				// Добавляем метод в кэш
				this.m_arMethods.Add( mi );
				
				// Возвращаем номер метода для вызова
				return this.m_arMethods.Count - 1;
			}
			catch {
			}
			return -1;
		}
		
		// Закешировать свойство
		public int CacheProperty( string sName ) {
			try {
				// Проверка
				if ( null == this.m_oObject )
					return -1;
					
				// Получаем объект свойства
				PropertyInfo pi = this.m_oObjectType.GetProperty( sName );
				if ( null == pi )
					return -1;
					
				// Получаем методы get / set
				Point pt = new Point( -1, -1 );
				MethodInfo miGet = pi.GetGetMethod();
				if ( null != miGet ) {
					// The index is taken before Add so it equals the position of the newly added
					// accessor.
					pt.X = this.m_arMethods.Count;
					this.m_arMethods.Add ( miGet );	
				}
				MethodInfo miSet = pi.GetSetMethod();
				if ( null != miSet ) {
					pt.Y = this.m_arMethods.Count;
					this.m_arMethods.Add ( miSet );	
				}
				
				// Добавляем индексы методов в кэш
				this.m_arProperties.Add( pt );
				
				// Возвращаем номер свойства для вызова
				return this.m_arProperties.Count - 1;
			}
			catch {
			}
			return -1;
		}
		
        
		// Вызов метода
        public object Method( int nMethodIndex ) {
			// Вызываем нужный метод
			return Method( nMethodIndex, (object[])null );
		}
		// Вызов метода с оним аргументом
		public object Method( int nMethodIndex, object oValue ) {
			// A single null argument is still wrapped in an array, so it is passed as a parameter
			// value rather than as "no arguments".
			return Method( nMethodIndex, new object[] { oValue } );
		}
		// Вызов метода с двумя аргументами
		public object Method( int nMethodIndex, object oValue1, object oValue2 ) {
			return Method( nMethodIndex, new object[] { oValue1, oValue2 } );
		}
		// Вызов метода
        public object Method( int nMethodIndex, object[] arValues ) {
			try {
				// Проверяем наличие такого метода в кэше
				if ( nMethodIndex < 0 || nMethodIndex >= this.m_arMethods.Count )
					return null;
					
				// Вызываем нужный метод
				return this.m_arMethods[ nMethodIndex ].Invoke( this.m_oObject, arValues );
			}
			catch {
			}
			return null;
        }
		
		
		// Получение значения свойства по индекс.
		public object PropertyGet( int nPropertyIndex ) {
			try {
				// Проверяем наличие такого метода в кэше
				if ( nPropertyIndex < 0 || nPropertyIndex >= this.m_arProperties.Count )
					return null;
				
				// Вызываем нужный метод
				int nMethod = this.m_arProperties[ nPropertyIndex ].X;
				// For a write-only property X is -1, and the range check in Method turns that into
				// null.
				return Method( nMethod );
			}
			catch {
			}
			return null;
		}
		

		// Установка значения свойства по индексу
		public object PropertySet( int nPropertyIndex, object oValue ) {
			try {
				// Проверяем наличие такого метода в кэше
				if ( nPropertyIndex < 0 || nPropertyIndex >= this.m_arProperties.Count )
					return null;
				
				// Вызываем нужный метод
				int nMethod = this.m_arProperties[ nPropertyIndex ].Y;
				// The setter returns void, so a successful set and a failed one both return null.
				return Method( nMethod, oValue );
			}
			catch {
			}
			return null;
		}
	}
}
