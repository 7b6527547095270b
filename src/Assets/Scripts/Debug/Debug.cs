/*
 * Wraps UnityEngine.Debug so that breaking, logging and line drawing reach Unity only in debug
 * builds; each forwarding method checks IsEnable and otherwise returns without effect. The logger
 * field is handed out unchecked, so output through it is not filtered.
 */
using UnityEngine;

	public static class Debug {
		public static ILogger logger = UnityEngine.Debug.logger;

		public static bool isDebugBuild {
			get { return UnityEngine.Debug.isDebugBuild; }
		}

		/// <summary>
		/// Calls are written as UnityEngine.Debug in full because inside this class the bare name
		/// Debug means this class itself, and the calls would recurse.
		/// </summary>
		private static bool IsEnable() {
			return UnityEngine.Debug.isDebugBuild;
		}

		public static void Break() {
			if ( IsEnable() )
				UnityEngine.Debug.Break();
		}

		public static void Log( object _message ) {
			if ( IsEnable() )
				UnityEngine.Debug.Log( _message );
		}

		/// <summary>
		/// With no using System directive, Object here is UnityEngine.Object, so the context must
		/// be a Unity object.
		/// </summary>
		public static void Log( object _message, Object _context ) {
			if ( IsEnable() )
				UnityEngine.Debug.Log( _message, _context );
		}

		public static void LogWarning( object _message ) {
			if ( IsEnable() )
				UnityEngine.Debug.LogWarning( _message );
		}

		public static void LogWarning( object _message, Object _context ) {
			if ( IsEnable() )
				UnityEngine.Debug.LogWarning( _message, _context );
		}

		public static void LogError( object _message ) {
			if ( IsEnable() )
				UnityEngine.Debug.LogError( _message );
		}

		public static void LogError( object _message, Object _context ) {
			if ( IsEnable() )
				UnityEngine.Debug.LogError( _message, _context );
		}

		public static void DrawLine( Vector3 _start, Vector3 _end ) {
			if ( IsEnable() )
				UnityEngine.Debug.DrawLine( _start, _end );
		}

		public static void DrawLine( Vector3 _start, Vector3 _end, Color _color ) {
			if ( IsEnable() )
				UnityEngine.Debug.DrawLine( _start, _end, _color );
		}

		public static void DrawLine( Vector3 _start, Vector3 _end, Color _color, float _duration ) {
			if ( IsEnable() )
				UnityEngine.Debug.DrawLine( _start, _end, _color, _duration );
		}

		public static void DrawLine( Vector3 _start, Vector3 _end, Color _color, float _duration, bool _depthTest ) {
			if ( IsEnable() )
				UnityEngine.Debug.DrawLine( _start, _end, _color, _duration, _depthTest );
		}
	}
