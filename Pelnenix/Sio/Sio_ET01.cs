/*
 * Talks over TCP to an SIO interface and the ET01 sensor behind it. Open connects to the host:port
 * given to the constructor. Each request writes one CRLF-terminated ASCII line and reads one
 * answer line, with a 2 s receive timeout. Reads return 4-hex-digit words: either a whole list, or
 * single user words addressed by a 2-hex-digit index. Each Send method writes one user word and
 * succeeds only when the answer is "OK". TabWorte sets which words belong to each tab, and
 * ListenMode follows the START and STOP answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using AnwenderListe = Pelnenix.ParameterData.ParameterData.ET01_ANWENDER_PARAMETER_LIST;

namespace Pelnenix.Sio
{
	/// <summary>
	/// Link to the SIO interface and the ET01 sensor behind it, over TCP. Requests and answers are
	/// ASCII lines; words travel as 4-digit hex, word indexes as 2-digit hex (see README).
	/// </summary>
	public class Sio_ET01 : Sio_Utils
	{
		/// <summary>
		/// The values index the rows of TabWorte, so the enum and the rows must stay in the same
		/// order.
		/// </summary>
		public enum SIO_ET01_TAB_LIST
		{
			SIO_ET01_TAB_LIST_HAUPT,
			SIO_ET01_TAB_LIST_EINSTELLUNGEN,
			SIO_ET01_TAB_LIST_SCHALTPUNKTE,
			SIO_ET01_TAB_LIST_AUSGANG
		}

		// Die Nutzerworte, die SendUserData je Reiter sendet
		private static readonly AnwenderListe[][] TabWorte = new AnwenderListe[][]
		{
			new AnwenderListe[] { AnwenderListe.BEZEICHNUNG, AnwenderListe.BEZEICHNUNG + 1, AnwenderListe.BEZEICHNUNG + 2,
				AnwenderListe.BEZEICHNUNG + 3, AnwenderListe.BEZEICHNUNG + 4, AnwenderListe.BEZEICHNUNG + 5,
				AnwenderListe.BEZEICHNUNG + 6, AnwenderListe.BEZEICHNUNG + 7, AnwenderListe.BEZEICHNUNG + 8, AnwenderListe.BEZEICHNUNG + 9 },
			new AnwenderListe[] { AnwenderListe.MB_USER_MIN, AnwenderListe.MB_USER_MAX, AnwenderListe.DAMPING_TRUEBUNG,
				AnwenderListe.DAMPING_TEMPERATUR, AnwenderListe.NULLPUNKT, AnwenderListe.USER_OFFSET },
			new AnwenderListe[] { AnwenderListe.SP1_A, AnwenderListe.SP1_E, AnwenderListe.SP1_DELAY, AnwenderListe.SP1_FKT,
				AnwenderListe.SP2_A, AnwenderListe.SP2_E, AnwenderListe.SP2_DELAY, AnwenderListe.SP2_FKT },
			new AnwenderListe[] { AnwenderListe.I_GRENZ_MIN, AnwenderListe.I_GRENZ_MAX, AnwenderListe.I_ERROR }
		};

		private string Adresse;                 // host:port aus der Konfiguration des Aufrufers
		private TcpClient Client;
		private StreamReader Reader;
		private StreamWriter Writer;

		public bool ListenMode;                 // Messung am SIO aktiv

		public Sio_ET01(string adresse)
		{
			Adresse = adresse;
		}

		public bool Init(bool simulation)
		{
			// Only the form of the address is checked: a colon after its first character, as in
			// "host:5000". The port text is not parsed until Open.
			return !String.IsNullOrEmpty(Adresse) && Adresse.LastIndexOf(':') > 0;
		}

		public bool Open()
		{
			try
			{
				// The split is at the last colon, so "host:5000" gives host "host" and port 5000.
				int sep = Adresse.LastIndexOf(':');
				Client = new TcpClient();
				Client.Connect(Adresse.Substring(0, sep), Int32.Parse(Adresse.Substring(sep + 1)));
				// ReadLine gives up after 2000 ms without data. Request catches the resulting
				// exception and returns null.
				Client.ReceiveTimeout = 2000;
				Reader = new StreamReader(Client.GetStream(), Encoding.ASCII);
				Writer = new StreamWriter(Client.GetStream(), Encoding.ASCII);
				Writer.NewLine = "\r\n";
				// Each request line is sent at once, before Request starts waiting. Without this
				// the line could stay in the writer's buffer while ReadLine waits.
				Writer.AutoFlush = true;
				return true;
			}
			catch
			{
				// Any failure, including a port text that is not a number, gives false instead of
				// throwing.
				return false;
			}
		}

		// Sendet eine Anfrage und liefert die Antwortzeile, null bei Fehler
		private string Request(string line)
		{
			try
			{
				Writer.WriteLine(line);
				// Exactly one answer line is read per request. A timeout, a closed stream or a
				// call before a successful Open (the writer is still null) all end in null.
				return Reader.ReadLine();
			}
			catch
			{
				return null;
			}
		}

		public bool MessungStart()
		{
			// ListenMode takes the result either way, so a failed START also clears it.
			ListenMode = Request("START") == "OK";
			return ListenMode;
		}

		public bool MessungStop()
		{
			bool ok = Request("STOP") == "OK";
			// After a failed STOP, ListenMode keeps its old value.
			if (ok)
			{
				ListenMode = false;
			}
			return ok;
		}

		public bool GetDeviceInfo(ref string info)
		{
			string answer = Request("INFO");
			if (answer == null || !answer.StartsWith("INFO "))
			{
				return false;
			}
			// On success, an answer of "INFO abc" sets info to "abc". On failure, info is left
			// unchanged.
			info = answer.Substring(5);
			return true;
		}

		// Liest count Worte (je 4 Hex-Zeichen) aus einer Antwort "<prefix> XXXX..."
		private bool ReadWords(string request, string prefix, int count, ref List<short> daten)
		{
			string answer = Request(request);
			// The length test allows exactly count words and nothing after them. With prefix "A "
			// and 3 words, the answer must be 14 characters long.
			if (answer == null || !answer.StartsWith(prefix) || answer.Length != prefix.Length + 4 * count)
			{
				return false;
			}
			byte[] hex = Encoding.ASCII.GetBytes(answer.Substring(prefix.Length));
			// daten is replaced only after the answer has passed every check, so on failure the
			// caller's list is left as it was.
			daten = new List<short>();
			for (int ix = 0; ix < count; ix++)
			{
				daten.Add(HexStr2ShortBin(hex[4 * ix], hex[4 * ix + 1], hex[4 * ix + 2], hex[4 * ix + 3]));
			}
			return true;
		}

		public bool GetAbglData(ref List<short> daten)
		{
			// The word count is the factory list's LAST_ENTRY, so the answer must carry exactly
			// that many words.
			return ReadWords("RA", "A ", (int)ParameterData.ParameterData.ET01_WERKS_ABGLEICH_LIST.LAST_ENTRY, ref daten);
		}

		public bool GetUserData(ref List<short> daten)
		{
			return ReadWords("RU", "U ", (int)AnwenderListe.LAST_ENTRY, ref daten);
		}

		private string WordIndex(AnwenderListe index)
		{
			byte[] hex = new byte[2];
			Bin2Hex8Bit((byte)index, ref hex);
			return Encoding.ASCII.GetString(hex);
		}

		public bool GetUserData(SIO_ET01_TAB_LIST tab, ref List<short> daten, ProgressBar progressBar)
		{
			// The tab's enum value picks its row of TabWorte.
			AnwenderListe[] worte = TabWorte[(int)tab];
			if (progressBar != null)
			{
				progressBar.Minimum = 0;
				progressBar.Maximum = worte.Length;
				progressBar.Value = 0;
			}
			foreach (AnwenderListe index in worte)
			{
				List<short> wort = null;
				string nr = WordIndex(index);
				// Each word is read with its own "RU nn" request, answered by "U nn XXXX". daten
				// must already hold the whole user list, because words are written into place and
				// not appended.
				if (!ReadWords("RU " + nr, "U " + nr + " ", 1, ref wort) || (int)index >= daten.Count)
				{
					return false;
				}
				// If a later word fails, the words read so far stay in daten.
				daten[(int)index] = wort[0];
				if (progressBar != null)
				{
					progressBar.Value += 1;
					progressBar.Update();
				}
			}
			return true;
		}

		// Schreibt ein Nutzerwort
		private bool SendWord(AnwenderListe index, int value)
		{
			byte[] hex = new byte[4];
			// The short cast keeps only the low 16 bits of value.
			Bin2Hex16Bit((short)value, ref hex);
			return Request("WU " + WordIndex(index) + " " + Encoding.ASCII.GetString(hex)) == "OK";
		}

		// Festkomma: round(value x 10^decimals)
		private bool SendWord(AnwenderListe index, double value, int decimals)
		{
			// For example, 1.25 with 1 decimal gives 12.5, which Math.Round rounds to the even
			// value 12.
			return SendWord(index, (int)Math.Round(value * Math.Pow(10, decimals)));
		}

		public bool SendBezeichnung(string bezeichnung)
		{
			// Zwei Zeichen je Wort, High-Byte zuerst, mit Leerzeichen auf 20 Zeichen aufgefuellt
			string text = (bezeichnung ?? "").PadRight(20).Substring(0, 20);
			// For example, "AB" is padded to 20 characters, so word 0 becomes 0x4142 and words 1
			// to 9 become 0x2020.
			for (int ix = 0; ix < 10; ix++)
			{
				// The & 0xff keeps only the low byte of each character.
				if (!SendWord(AnwenderListe.BEZEICHNUNG + ix, ((text[2 * ix] & 0xff) << 8) | (text[2 * ix + 1] & 0xff)))
				{
					// Stops at the first word that is not acknowledged. Words sent before it stay
					// written on the device.
					return false;
				}
			}
			return true;
		}

		public bool SendMessbereichsAnfang(double value, int decimals)
		{
			return SendWord(AnwenderListe.MB_USER_MIN, value, decimals);
		}

		public bool SendMessbereichsEnde(double value, int decimals)
		{
			return SendWord(AnwenderListe.MB_USER_MAX, value, decimals);
		}

		public bool SendDampingTruebung(double value, int decimals)
		{
			return SendWord(AnwenderListe.DAMPING_TRUEBUNG, value, decimals);
		}

		public bool SendDampingTemperatur(double value, int decimals)
		{
			return SendWord(AnwenderListe.DAMPING_TEMPERATUR, value, decimals);
		}

		public bool SendNullpunktsfenster(int value)
		{
			// Integer words like this one are sent as they are, without fixed-point scaling.
			return SendWord(AnwenderListe.NULLPUNKT, value);
		}

		public bool SendUserOffset(int value)
		{
			return SendWord(AnwenderListe.USER_OFFSET, value);
		}

		public bool SendSchaltpunktAUS(double value, int decimals)
		{
			return SendWord(AnwenderListe.SP1_A, value, decimals);
		}

		public bool SendSchaltpunktEIN(double value, int decimals)
		{
			return SendWord(AnwenderListe.SP1_E, value, decimals);
		}

		public bool SendSchaltpunktDelay(double value, int decimals)
		{
			return SendWord(AnwenderListe.SP1_DELAY, value, decimals);
		}

		public bool SendSchaltpunktFunktion(int value)
		{
			// The switching function word is also sent unscaled.
			return SendWord(AnwenderListe.SP1_FKT, value);
		}

		public bool SendSchaltpunkt2AUS(double value, int decimals)
		{
			return SendWord(AnwenderListe.SP2_A, value, decimals);
		}

		public bool SendSchaltpunkt2EIN(double value, int decimals)
		{
			return SendWord(AnwenderListe.SP2_E, value, decimals);
		}

		public bool SendSchaltpunkt2Delay(double value, int decimals)
		{
			return SendWord(AnwenderListe.SP2_DELAY, value, decimals);
		}

		public bool SendSchaltpunkt2Funktion(int value)
		{
			return SendWord(AnwenderListe.SP2_FKT, value);
		}

		/// <summary>
		/// The current-limit words use the same fixed-point scaling, with decimals chosen by the
		/// caller.
		/// </summary>
		public bool SendIGrenzMin(double value, int decimals)
		{
			return SendWord(AnwenderListe.I_GRENZ_MIN, value, decimals);
		}

		public bool SendIGrenzMax(double value, int decimals)
		{
			return SendWord(AnwenderListe.I_GRENZ_MAX, value, decimals);
		}

		public bool SendIError(double value, int decimals)
		{
			// I_ERROR is the last word in the output tab's row of TabWorte.
			return SendWord(AnwenderListe.I_ERROR, value, decimals);
		}
	}
}
