/*
 * Runs an update handed over by another process. Main parses the server, pipe and timeout
 * arguments, then Update reads a serialized NauDto from a named pipe, waits for the process it
 * names to exit, and applies its tasks in order. If a task throws, every task is rolled back and
 * the backup folder is removed; otherwise a registry value and the backup and temp folders are
 * removed. All progress goes through WriteLine to Trace, and the console waits for a key before
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using NAppUpdate.Framework.Tasks;
using NAppUpdate.Framework.Utils;

namespace NAppUpdate.Updater
{
	internal static class Program
	{
		private const string StrServer = "server";
		private const string StrPipe = "pipe";
		private const string StrConnectTimeout = "connectTimeout";
		private const string StrShutdownTimeout = "shutdownTimeout";

		private const int ConsoleBufferWidth = 100;
		private const int ConsoleBufferHeight = 1000;
		private const int ConsoleWindowWidth = 100;
		private const int ConsoleWindowHeight = 50;

		#region Methods

		/// <summary>
		/// Executes tasks in list order and stops at the first one that throws, returning false.
		/// Tasks that already ran keep their changes for Rollback to undo.
		/// </summary>
		private static bool DoUpdate(NauDto dto)
		{
			foreach (var task in dto.UpdateTasks)
			{
				try
				{
				  	task.ExecuteProgressChanged += delegate(object sender, UpdateTask.ExecuteProgressChangedEventArgs args)
						{
							WriteLine(TraceEventType.Information, null, "{0}[{1}] - {2}%",
							          args.Id, args.Description, args.ProgressPercentage);
						};
					task.ExecuteCompleted += delegate(object sender, UpdateTask.ExecuteCompletedEventArgs args)
						{
							WriteLine(TraceEventType.Information, null, "{0}[{1}] - ОК",
							          args.Id, args.Description);
						};
					task.Execute(dto.NauConfiguration);
				}
				catch(Exception ex)
				{
					WriteLine(TraceEventType.Error, ex.Data, "{0}", ex.Message);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Order matters here: the backup folder is created before any task runs, and the target
		/// process must have exited, or the timeout passed, before that. Null or empty data throws,
		/// and Main catches and logs it.
		/// </summary>
		private static void Update(string server, string pipe, int connectTimeout, int shutdownTimeout)
		{
			var properties = new Dictionary<string, string>
				{
					{StrServer, server},
					{StrPipe, pipe},
					{StrConnectTimeout, connectTimeout.ToString(CultureInfo.InvariantCulture)},
					{StrShutdownTimeout, shutdownTimeout.ToString(CultureInfo.InvariantCulture)},
				};
			WriteLine(TraceEventType.Information, properties, Strings.Info020);

			NauDto dto;
			using (var pipeClient = new NamedPipeClientStream(server, pipe, PipeDirection.In))
			{
				// The timeout is in milliseconds, and a pipe that does not appear in time throws
				// out of Update.
				pipeClient.Connect(connectTimeout);
				// The as cast yields null for an object of another type, which the check below
				// reports as Err02.
				dto = new BinaryFormatter().Deserialize(pipeClient) as NauDto;
			}
			if (dto == null || dto.NauConfiguration == null)
			{
				throw new ApplicationException(Strings.Err02);
			}
			if (dto.UpdateTasks == null ||
			    dto.UpdateTasks.Count == 0)
			{
				throw new ApplicationException(Strings.Err03);
			}

			properties = new Dictionary<string, string>
				{
					{"ProcessId", dto.ProcessId.ToString(CultureInfo.InvariantCulture)},
					{"UpdateTasks.Count", dto.UpdateTasks.Count.ToString(CultureInfo.InvariantCulture)},
					{"Manufacturer", dto.NauConfiguration.Manufacturer},
					{"ProductName", dto.NauConfiguration.ProductName},
					{"AppDataFolder", dto.NauConfiguration.AppDataFolder},
					{"CommonAppDataFolder", dto.NauConfiguration.CommonAppDataFolder},
					{"TempFolder", dto.NauConfiguration.TempFolder},
					{"BackupFolder", dto.NauConfiguration.BackupFolder},
					{"UpdaterFileName", dto.NauConfiguration.UpdaterFileName},
				};
			WriteLine(TraceEventType.Information, properties, Strings.Info021, dto.UpdateTasks.Count);

			// ожидание завершения процесса
			WaitForExit(dto.ProcessId, shutdownTimeout);

			// создать папку для резервных копий
			WriteLine(TraceEventType.Information, null, Strings.Info120, dto.NauConfiguration.BackupFolder);
			NAppUpdate.Framework.Utils.FileSystem.CreateDir(dto.NauConfiguration.BackupFolder);
			WriteLine(TraceEventType.Information, null, Strings.Ok);

			// выполнить обновление
			if (!DoUpdate(dto))
			{
				// откат изменений
				Rollback(dto);

				// удалить рабочую папку и прервать выполнение
				RemoveFolder(dto.NauConfiguration.BackupFolder);
				// Only the backup folder is removed after rollback; the temp folder and the
				// registry value are left in place.
				WriteLine(TraceEventType.Information, null, Strings.Info10);
				return;
			}

			// удалить записи из реестра
			RemoveRegistryKey(dto.NauConfiguration.Manufacturer, dto.NauConfiguration.ProductName);

			// удалить рабочие папки
			RemoveFolder(dto.NauConfiguration.BackupFolder);
			RemoveFolder(dto.NauConfiguration.TempFolder);
			WriteLine(TraceEventType.Information, null, Strings.Info11);
		}

		/// <summary>
		/// Calls Rollback on every task, including those after the one that failed. A task whose
		/// rollback throws is logged and skipped, so the remaining tasks still run.
		/// </summary>
		private static void Rollback(NauDto dto)
		{
			foreach (var task in dto.UpdateTasks)
			{
				try
				{
					task.RollbackProgressChanged += delegate(object sender, UpdateTask.RollbackProgressChangedEventArgs args)
						{
							WriteLine(TraceEventType.Information, null, "{0}[{1}] - {2}%",
							          args.Id, args.Description, args.ProgressPercentage);
						};
					task.RollbackCompleted += delegate(object sender, UpdateTask.RollbackCompletedEventArgs args)
						{
							WriteLine(TraceEventType.Information, null, "{0}[{1}] - ОК",
							          args.Id, args.Description);
						};
					task.Rollback(dto.NauConfiguration);
				}
				catch (Exception ex)
				{
					WriteLine(TraceEventType.Error, ex.Data, "{0}", ex.Message);
				}
			}
		}

		private static void Main(string[] args)
		{
			// a window wider or taller than the new buffer is shrunk first, or SetBufferSize throws
			System.Console.SetWindowSize(Math.Min(System.Console.WindowWidth, ConsoleWindowWidth),
			                             Math.Min(System.Console.WindowHeight, ConsoleWindowHeight));
			try
			{
				System.Console.SetBufferSize(ConsoleBufferWidth, ConsoleBufferHeight);
			}
			catch (NotImplementedException){} // Mono's terminal driver can't size the buffer
			// With the buffer at 100 by 1000, the window can now grow to its full 100 by 50.
			System.Console.SetWindowSize(ConsoleWindowWidth, ConsoleWindowHeight);
			if (args.Length == 0)
			{
				// вывести сообщение об использовании и выйти
				WriteLine(TraceEventType.Information, null, Strings.Usage);
				WriteLine(TraceEventType.Information, null, Strings.PressAnyKey);
				ReadKey();
				return;
			}

			try
			{
				// A non-numeric timeout makes int.Parse throw. That and any failure inside Update
				// land in the catch below, which logs the message and its Data entries.
				var argsDictionary = new ArgsDictionary(args);
				var server = argsDictionary[StrServer];
				var pipe = argsDictionary[StrPipe];
				var connectTimeout = int.Parse(argsDictionary[StrConnectTimeout]);
				var shutdownTimeout = int.Parse(argsDictionary[StrShutdownTimeout]);

				Update(server, pipe, connectTimeout, shutdownTimeout);
			}
			catch (Exception ex)
			{
				WriteLine(TraceEventType.Error, ex.Data, "{0}", ex.Message);
			}
			finally
			{
				// Waiting for a key in finally keeps the console open after both success and
				// failure.
				WriteLine(TraceEventType.Information, null, Strings.PressAnyKey);
				ReadKey();
			}
		}

		/// <summary>
		/// Null, empty or already absent folders are skipped; otherwise the folder is deleted with
		/// all its contents.
		/// </summary>
		private static void RemoveFolder(string folder)
		{
			WriteLine(TraceEventType.Information, null, Strings.Info121, folder);
			if (!string.IsNullOrEmpty(folder) &&
			    Directory.Exists(folder))
			{
				Directory.Delete(folder, true);
			}
			WriteLine(TraceEventType.Information, null, Strings.Ok);
		}

		private static void RemoveRegistryKey(string manufacturer, string productName)
		{
			// For manufacturer M and product P, this gives Software\M\P, which is logged as
			// HKCU\Software\M\P\feedUnc.
			var subkey = string.Format(@"Software\{0}\{1}", manufacturer, productName);
			var key = "feedUnc";
			WriteLine(TraceEventType.Information, null, Strings.Info122, string.Format(@"HKCU\{0}\{1}", subkey, key));
			RegistrySystem.DeleteValue(subkey, key);
			WriteLine(TraceEventType.Information, null, Strings.Ok);
		}

		/// <summary>
		/// A pid with no running process makes GetProcessById throw ArgumentException, which is
		/// treated as already exited. The wait returns after shutdownTimeout milliseconds even if
		/// the process still runs, and the update goes on.
		/// </summary>
		private static void WaitForExit(int pid, int shutdownTimeout)
		{
			WriteLine(TraceEventType.Information, null, Strings.Info030, pid);
			try
			{
				Process.GetProcessById(pid).WaitForExit(shutdownTimeout);
			}
			catch (ArgumentException){}
			catch (InvalidOperationException){}
			WriteLine(TraceEventType.Information, null, Strings.Ok);
		}

		/// <summary>
		/// Writes one line prefixed with local time and severity, then each extended property on
		/// its own indented line with the severity repeated. Callers pass error text through a
		/// "{0}" format so that braces in it are not parsed.
		/// </summary>
		private static void WriteLine(TraceEventType severity, System.Collections.IDictionary extendedProperties, string format,
		                              params object[] args)
		{
			Trace.WriteLine(string.Format("[{0}][{1}] {2}",
			                              DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), severity,
			                              string.Format(format, args)));
			if (extendedProperties != null)
			{
				foreach (System.Collections.DictionaryEntry entry in extendedProperties)
				{
					Trace.WriteLine(string.Format("                     [{0}] {1}: {2}", severity, entry.Key, entry.Value));
				}
			}
		}

		private static void ReadKey()
		{
			System.Console.ReadKey(true);
		}

		#endregion Methods
	}
}
