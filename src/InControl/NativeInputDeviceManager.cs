/*
 * Connects a native input library to InputManager. The constructor loads the device profiles and
 * starts the native layer with options taken from InputManager. Each Update drains the native
 * event buffer, turning connect events into attached devices and disconnect events into detached
 * ones. A connecting device gets a matching profile and, where possible, reuses an earlier
 * detached NativeInputDevice object, so attachedDevices and detachedDevices together hold the
 * devices this manager has created. Enable checks platform support before registering the manager,
 * and Destroy stops the native layer.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using InControl.Internal;
using UnityEngine;

namespace InControl
{
	public class NativeInputDeviceManager : InputDeviceManager
	{
		/// <summary>
		/// When set, this replaces DefaultFindDetachedDevice when choosing a detached device to
		/// reuse. It receives the new device's info and a read-only view of the detached list, and
		/// returning null makes a fresh device.
		/// </summary>
		public static Func<NativeDeviceInfo, ReadOnlyCollection<NativeInputDevice>, NativeInputDevice> CustomFindDetachedDevice;

		List<NativeInputDevice> attachedDevices = new List<NativeInputDevice>();
		List<NativeInputDevice> detachedDevices = new List<NativeInputDevice>();

		/// <summary>
		/// The capacity is the number of profile names, but AddProfile keeps only profiles
		/// supported on this platform, so the list may end up shorter.
		/// </summary>
		List<NativeInputDeviceProfile> subscribedProfiles = new List<NativeInputDeviceProfile>( NativeInputDeviceProfileList.Profiles.Length );
		List<NativeInputDeviceProfile> unsubscribedProfiles = new List<NativeInputDeviceProfile>();

		/// <summary>
		/// Reused copy of the native event buffer, grown in Update when a batch is larger than its
		/// current length.
		/// </summary>
		uint[] events = new uint[32];

		public NativeInputDeviceManager()
		{
			AddProfiles();
			var options = new NativeInputOptions();
			options.enableXInput = InputManager.NativeInputEnableXInput;
			options.preventSleep = InputManager.NativeInputPreventSleep;
			// With no configured rate, polling follows the physics step: a fixedDeltaTime of 0.02
			// gives FloorToInt(50) = 50 updates per second.
			if (InputManager.NativeInputUpdateRate > 0)
			{
				options.updateRate = (ushort) InputManager.NativeInputUpdateRate;
			}
			else
			{
				options.updateRate = (ushort) Mathf.FloorToInt( 1.0f / Time.fixedDeltaTime );
			}
			Native.Init( options );
		}


		public override void Destroy()
		{
			Native.Stop();
		}


		/// <summary>
		/// Rounds up by copying the highest set bit into every lower bit and then adding one. For
		/// 5, the decrement gives 4 (0b100), the smearing gives 0b111 = 7, and adding one gives 8.
		/// The first decrement keeps an exact power such as 8 at 8.
		/// </summary>
		uint NextPowerOfTwo( uint v )
		{
			if (v <= 0)
			{
				return 0;
			}

			v--;
			v |= v >> 1;
			v |= v >> 2;
			v |= v >> 4;
			v |= v >> 8;
			v |= v >> 16;
			v++;

			return v;
		}


		public override void Update( ulong updateTick, float deltaTime )
		{
			IntPtr buffer;
			var size = Native.GetEventBuffer( out buffer );

			if (size > 0)
			{
				// Check if the cached buffer is not large enough and expand it if necessary.
				Utility.ArrayExpand( ref events, size );

				MarshalUtility.Copy( buffer, events, size );

				int i = 0;

				// The buffer holds a count of connected handles followed by those handles, then a
				// count of disconnected handles followed by those. In one batch, connects are
				// handled before disconnects.
				uint connectedCount = events[i++];
				for (int j = 0; j < connectedCount; j++)
				{
					uint handle = events[i++];
					var builder = new StringBuilder( 256 );
					builder.Append( "Device " + handle + " Connected:\n" );
					NativeDeviceInfo deviceInfo;
					// If the info can't be read, the device is not attached, and only the header
					// line is logged.
					if (Native.GetDeviceInfo( handle, out deviceInfo ))
					{
						builder.AppendFormat( "	deviceName = {0}\n", deviceInfo.name );
						builder.AppendFormat( "	driverType = {0}\n", deviceInfo.driverType );
						builder.AppendFormat( "	location = {0}\n", deviceInfo.location );
						builder.AppendFormat( "	serialNumber = {0}\n", deviceInfo.serialNumber );
						builder.AppendFormat( "	vendorID = 0x{0:X}\n", deviceInfo.vendorID );
						builder.AppendFormat( "	productID = 0x{0:X}\n", deviceInfo.productID );
						builder.AppendFormat( "	versionNumber = 0x{0:X}\n", deviceInfo.versionNumber );
						builder.AppendFormat( "	numButtons = {0}\n", deviceInfo.numButtons );
						builder.AppendFormat( "	numAnalogs = {0}\n", deviceInfo.numAnalogs );
						AttachDevice( handle, deviceInfo );
					}
					Logger.LogInfo( builder.ToString() );
				}

				uint disconnectedCount = events[i++];
				for (int j = 0; j < disconnectedCount; j++)
				{
					uint handle = events[i++];
					Logger.LogInfo( "Device " + handle + " Disconnected:\n" );
					// This is a linear search by handle; a disconnect for an unknown handle only
					// logs a warning.
					var device = FindAttachedDevice( handle );
					if (device != null)
					{
						DetachDevice( device );
					}
					else
					{
						Logger.LogWarning( "Couldn't find disconnected device with handle: " + handle );
					}
				}
			}
		}


		void AttachDevice( uint handle, NativeDeviceInfo deviceInfo )
		{
			NativeInputDeviceProfile deviceProfile = null;
			// Exact matches win over known matches, and within each tier unsubscribed profiles are
			// searched before subscribed ones. If nothing matches, a null profile is passed on.
			deviceProfile = deviceProfile ?? unsubscribedProfiles.Find( ( profile ) => profile.IsExactMatch( deviceInfo ) );
			deviceProfile = deviceProfile ?? subscribedProfiles.Find( ( profile ) => profile.IsExactMatch( deviceInfo ) );
			deviceProfile = deviceProfile ?? unsubscribedProfiles.Find( ( profile ) => profile.IsKnownMatch( deviceInfo ) );
			deviceProfile = deviceProfile ?? subscribedProfiles.Find( ( profile ) => profile.IsKnownMatch( deviceInfo ) );

			// Try to recycle a freed device slot before we register a new one.
			var inputDevice = FindDetachedDevice( deviceInfo ) ?? new NativeInputDevice();
			// Initialize binds a recycled device object to the new handle, info and profile.
			inputDevice.Initialize( handle, deviceInfo, deviceProfile );
			AttachDevice( inputDevice );
		}


		void AttachDevice( NativeInputDevice device )
		{
			// For a new device the Remove finds nothing; for a recycled one it moves the device
			// back out of the detached list.
			detachedDevices.Remove( device );
			attachedDevices.Add( device );
			InputManager.AttachDevice( device );
		}


		void DetachDevice( NativeInputDevice device )
		{
			attachedDevices.Remove( device );
			detachedDevices.Add( device );
			InputManager.DetachDevice( device );
		}


		NativeInputDevice FindAttachedDevice( uint handle )
		{
			int count = attachedDevices.Count;
			for (int i = 0; i < count; i++)
			{
				var device = attachedDevices[i];
				if (device.Handle == handle) return device;
			}
			return null;
		}


		NativeInputDevice FindDetachedDevice( NativeDeviceInfo deviceInfo )
		{
			// ReadOnlyCollection wraps the live list rather than copying it, so the callback sees
			// the current detached devices.
			var detachedDeviceList = new ReadOnlyCollection<NativeInputDevice>( detachedDevices );
			if (CustomFindDetachedDevice != null)
			{
				return CustomFindDetachedDevice( deviceInfo, detachedDeviceList );
			}
			return DefaultFindDetachedDevice( deviceInfo, detachedDeviceList );
		}


		/// <summary>
		/// Four passes run from strictest to loosest, and the first device in list order that
		/// passes wins: vendor, product and serial; then vendor, product and location; then vendor,
		/// product and version; then location alone. A pad plugged back into a different port with
		/// the same serial is caught by the first pass.
		/// </summary>
		static NativeInputDevice DefaultFindDetachedDevice( NativeDeviceInfo deviceInfo, ReadOnlyCollection<NativeInputDevice> detachedDeviceList )
		{
			int count = detachedDeviceList.Count;

			// Try to find an existing detached device that at least matches the serial number.
			for (int i = 0; i < count; i++)
			{
				var device = detachedDeviceList[i];
				if (device.Info.HasSameVendorID( deviceInfo ))
				{
					if (device.Info.HasSameProductID( deviceInfo ))
					{
						if (device.Info.HasSameSerialNumber( deviceInfo ))
						{
							return device;
						}
					}
				}
			}

			// Next try to find an existing detached device that at least matches the device location.
			for (int i = 0; i < count; i++)
			{
				var device = detachedDeviceList[i];
				if (device.Info.HasSameVendorID( deviceInfo ))
				{
					if (device.Info.HasSameProductID( deviceInfo ))
					{
						if (device.Info.HasSameLocation( deviceInfo ))
						{
							return device;
						}
					}
				}
			}

			// Try to find an existing detached device with a matching version number.
			for (int i = 0; i < count; i++)
			{
				var device = detachedDeviceList[i];
				if (device.Info.HasSameVendorID( deviceInfo ))
				{
					if (device.Info.HasSameProductID( deviceInfo ))
					{
						if (device.Info.HasSameVersionNumber( deviceInfo ))
						{
							return device;
						}
					}
				}
			}

			// Try to find an existing detached device with the same location.
			for (int i = 0; i < count; i++)
			{
				var device = detachedDeviceList[i];
				if (device.Info.HasSameLocation( deviceInfo ))
				{
					return device;
				}
			}

			return null;
		}


		void AddProfile( NativeInputDeviceProfile deviceProfile )
		{
			if (deviceProfile.IsSupportedOnThisPlatform)
			{
				subscribedProfiles.Add( deviceProfile );
			}
		}


		void AddProfiles()
		{
			foreach (string deviceProfileName in NativeInputDeviceProfileList.Profiles)
			{
				// Each profile name must resolve through Type.GetType. An unresolvable name passes
				// null to CreateInstance, which throws and stops construction.
				var deviceProfile = (NativeInputDeviceProfile) Activator.CreateInstance( Type.GetType( deviceProfileName ) );
				AddProfile( deviceProfile );
			}
		}


		public static bool CheckPlatformSupport( ICollection<string> errors )
		{
			// Only the macOS and Windows players and editors pass. Other platforms return false
			// without adding anything to errors.
			if (Application.platform != RuntimePlatform.OSXPlayer &&
			    Application.platform != RuntimePlatform.OSXEditor &&
			    Application.platform != RuntimePlatform.WindowsPlayer &&
			    Application.platform != RuntimePlatform.WindowsEditor)
			{
				return false;
			}

			// The version query doubles as a probe: a missing native library shows up here as
			// DllNotFoundException, and its message is added to errors when a collection is given.
			try
			{
				NativeVersionInfo versionInfo;
				Native.GetVersionInfo( out versionInfo );
				Logger.LogInfo( "Native Version: " + versionInfo.major + "." + versionInfo.minor + "." + versionInfo.patch + "." );
			}
			catch (DllNotFoundException e)
			{
				if (errors != null)
				{
					errors.Add( e.Message + Utility.NewLine() + "Unable to open native input library." );
				}
				return false;
			}

			return true;
		}


		/// <summary>
		/// The manager is registered only when the support check passes; otherwise each collected
		/// error is logged, and an unsupported platform returns false with nothing logged.
		/// </summary>
		internal static bool Enable()
		{
			var errors = new List<string>();
			if (CheckPlatformSupport( errors ))
			{
				InputManager.AddDeviceManager<NativeInputDeviceManager>();
				return true;
			}
			foreach (string error in errors)
			{
				Debug.LogError( "Error in native device library: " + error );
			}
			return false;
		}
	}
}
