using System.Collections.Generic;
using UnityEngine;

namespace UnityLibrary.Log
{
	/// <summary>
	/// Keeps the last log lines the engine reports (through Application.RegisterLogCallback) for
	/// LogWindow to show; lives across scenes.
	/// </summary>
	public class UnityLogManager : Utility.Singleton<UnityLogManager>
	{
		public class LogLine
		{
			public string text;
			public string stackTrace;
			public LogType type;
		}

		const int MaxLineCount = 300;

		List<LogLine> _Lines = new List<LogLine>();

		public List<LogLine> Lines
		{
			get { return _Lines; }
		}

		protected override void OnInstanceCreated()
		{
			DontDestroyOnLoad(gameObject);
			Application.RegisterLogCallback(OnLog);
		}

		protected override void OnInstanceDestroyed()
		{
			Application.RegisterLogCallback(null);
		}

		public void Clear()
		{
			_Lines.Clear();
		}

		void OnLog(string condition, string stackTrace, LogType type)
		{
			// 오래된 줄부터 버린다.
			if (_Lines.Count >= MaxLineCount)
				_Lines.RemoveAt(0);

			_Lines.Add(new LogLine { text = condition, stackTrace = stackTrace, type = type });
		}
	}
}
