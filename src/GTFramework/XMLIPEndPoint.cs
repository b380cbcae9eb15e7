/*
 * Stores an endpoint as address text plus a port so XML serialization can handle it, and converts
 * implicitly to and from IPEndPoint. The Address setter keeps its old value when given null or
 * text that IPAddress.TryParse rejects, so assigning an empty string leaves it null.
 */
using System;
using System.ComponentModel;
using System.Net;
#pragma warning disable 1591
namespace GTFramework
{
	/// <summary>
	/// Класс, аналогичный конечной точке IP (IPEndPoint), но не имеющий ограничений, которые не позволяю XMLSerialize
	/// </summary>
	[Serializable]
	public class XMLIPEndPoint
	{
		private string _address;
		[DisplayName("IP компьютера")]
		public string Address { get { return _address; } set { IPAddress _; if (value != null && IPAddress.TryParse(value, out _)) _address = value; } }

		[DisplayName("Порт компьютера")]
		public ushort Port { get; set; }

		// для XMLSerialize
		private XMLIPEndPoint() { Address = ""; }

		public XMLIPEndPoint(IPEndPoint ep)
		{
			Address = ep != null ? ep.Address.ToString() : "";
			// IPEndPoint ports lie in 0..65535, so the cast keeps the value.
			Port = ep != null ? (ushort) ep.Port : (ushort) 0;
		}

		public static implicit operator IPEndPoint(XMLIPEndPoint sender)
		{
			if (sender == null)
				return null;
			// A null address, as left by a null IPEndPoint, yields null instead of an exception.
			if (sender.Address == null || sender.Address.Length == 0)
				return null;
			return new IPEndPoint(IPAddress.Parse(sender.Address), sender.Port);
		}

		public static implicit operator XMLIPEndPoint(IPEndPoint sender)
		{
			return new XMLIPEndPoint(sender);
		}

		public override string ToString()
		{
			return String.Format("{0}:{1}", Address, Port);
		}
	}
}
