/*
 * Converts between ASCII hexadecimal digit bytes and binary numbers, and splits bytes out of an
 * unsigned value; the multi-digit helpers chain the single-digit converters Hex2Bin and Bin2Hex,
 * four bits per digit.
 */
using System;


namespace Pelnenix.Sio
{
	public class Sio_Utils
	{
		//Alles Sonstige
		//---------------
		protected byte Hex2Bin(byte b)
		{
			//umwandeln ASCII-HexString in Binär-Byte
			if(b>57) b = (byte)(10+b-65); 
			else b-=48;
			// Digits above '9' are read as uppercase letters, so 'C' (67) yields 10+67-65 = 12.
			return b;
		}
		protected short HexStr2ShortBin(byte b1, byte b2, byte b3, byte b4)
		{
			//umwandeln ASCII-4Byte-HexString in Binär-16Bit
			short w = Hex2Bin(b1);
			// Each shift moves the earlier digits up one nibble, so the digits "1A2F" build
			// 0x1A2F.
			w<<=4;
			w+= Hex2Bin(b2);
			w<<=4;
			w+= Hex2Bin(b3);
			w<<=4;
			w+= Hex2Bin(b4);
			return w;
		}
		protected byte HexStr2ByteBin(byte b1, byte b2)
		{
			//umwandeln ASCII-2Byte-HexString in Binär-8Bit
			byte b = Hex2Bin(b1);
			b<<=4;
			b+= Hex2Bin(b2);
			return b;
		}
		
		protected byte Bin2Hex(byte b)
		{
			//umwandeln Binär-Byte in ASCII-HexString
			byte c;
			//umwandeln Binär-Byte in ASCII-HexString
			if(b>9)			c = (byte)(b-10+65);
			else				c = (byte)(b+48);
			return c;
		}
		protected void Bin2Hex8Bit(byte bin, ref byte[] hex)
		{
			hex[0] = Bin2Hex((byte)((bin/16)&0x0f));
			hex[1] = Bin2Hex((byte)((bin)&0x0f));
		}
		
		protected void Bin2Hex16Bit(short bin, ref byte[] hex)
		{
			byte[] highHex = new byte[5];
			byte[] lowHex = new byte[5];
			// Casting to ushort before dividing keeps the high byte of negative values: -1 becomes
			// 65535, giving "FF".
			Bin2Hex8Bit((byte)(((ushort)bin/256)&0xff), ref highHex);
			Bin2Hex8Bit((byte)(bin&0xff), ref lowHex);
			hex[0]=highHex[0];
			hex[1]=highHex[1];
			hex[2]=lowHex[0];
			hex[3]=lowHex[1];
		}
		
		public byte LowByte(uint w)
		{
			return (byte)(w & 0xff);
		}
		public byte HighByte(uint w)
		{
			return((byte)((w/256) & 0xff));
		}
	}
}
