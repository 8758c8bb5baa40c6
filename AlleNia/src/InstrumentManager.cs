/*
 * Keeps the instrument configuration in the static instrumentList and saves it to
 * InstrumentManager.XML. ReadInstrumentInfo clears the list and refills it from the file. In that
 * file each instrument is an XmlSerializer-encoded InstrumentInfo inside a BCInstrument element,
 * all under an Instrument-Information root. WriteInstrumentInfo writes a given list back in the
 * same layout. Read and write failures are logged, not thrown.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace Quavito.AlleNia
{
	public class InstrumentManager
	{
		/// <summary>
		/// Shared by all callers without locking; ReadInstrumentInfo refills it from the file.
		/// </summary>
		public static ArrayList instrumentList = new ArrayList();
		
		/// <summary>
		/// Scans the list in order; on a match, instrument holds that entry and the result is true.
		/// With no match, instrument is left holding the last entry scanned, or unchanged if the
		/// list is empty, so only the return value is reliable.
		/// </summary>
		public static bool GetByName(ref string name, ref InstrumentInfo instrument)
		{
			bool getFlag = false;
			for(int i = 0; i < instrumentList.Count ; i++)
			{
				instrument = (InstrumentInfo)instrumentList[i];
				if(instrument.name == name)
				{
					getFlag = true;
					break;
				}	
			}
			return getFlag;
		}
		
		/// <summary>
		/// 读取设备管理器信息..
		/// </summary>
		public static ArrayList ReadInstrumentInfo()
		{
			// Returns null only when the file is absent. If parsing fails midway, the entries
			// added before the exception stay, so the returned list may be partial.
			if(File.Exists(Path.Combine(Directory.GetCurrentDirectory(), "InstrumentManager.XML")))
			{
				instrumentList.Clear();
				//设置XML序列化..
				XmlSerializer mySerializer = new XmlSerializer(typeof(InstrumentInfo));
				XmlReader myxmlReader = null;
				try
				{
					myxmlReader = XmlReader.Create("InstrumentManager.XML");
					myxmlReader.ReadStartElement("Instrument-Information");
					// The loop ends at the root's end tag; MoveToContent skips whitespace so
					// NodeType shows the next real node.
					while(myxmlReader.NodeType != XmlNodeType.EndElement)
					{
						myxmlReader.ReadStartElement("BCInstrument");
						InstrumentInfo tempInstrum = (InstrumentInfo)mySerializer.Deserialize(myxmlReader);
						// Runtime-only flags are reset so values stored in the file never carry
						// over.
						tempInstrum.retryTimes = 0;
						tempInstrum.isStop = false;
						instrumentList.Add(tempInstrum);
						myxmlReader.ReadEndElement();
						myxmlReader.MoveToContent();                        
					}
				}
				catch(XmlException ex)
				{
					ExceptionLog.WriteToLogFile(ex);
				}
				catch(System.Exception ex)
				{
					ExceptionLog.WriteToLogFile(ex);
				}
				finally
				{
					if(myxmlReader != null)
					{
						myxmlReader.Close();
					}
				}
				return instrumentList;
			}
			return null;			
		}
		
		/// <summary>
		/// 保存设备管理器信息..
		/// </summary>
		public static void WriteInstrumentInfo(ArrayList instrumList)
		{

            InstrumentInfo instrument = new InstrumentInfo();
			//设置XML序列化..
			XmlSerializer mySerializer = new XmlSerializer(typeof(InstrumentInfo));
			XmlWriter myXmlWriter = null;
			try
			{				
				myXmlWriter = XmlWriter.Create("InstrumentManager.XML");
				// Element names must match those ReadInstrumentInfo expects; the root end tag is
				// completed when the writer is closed in finally.
				myXmlWriter.WriteStartElement("Instrument-Information");
				for(int i = 0; i < instrumList.Count ; i++)
				{					
					instrument=(InstrumentInfo)instrumList[i];                    
					myXmlWriter.WriteStartElement("BCInstrument");
					mySerializer.Serialize(myXmlWriter, instrument);
					myXmlWriter.WriteEndElement();
				} 
			}
			catch(Exception ex)
			{
				ExceptionLog.WriteToLogFile(ex);
			}
			finally
			{
				if(myXmlWriter != null)
				{
					myXmlWriter.Close();
				}
			}
		}
		
		/// <summary>
		/// Compares the shared fields, then only the interface parameter set that desInstrument's
		/// mode selects. The other set is ignored, and the selected set must be non-null on both
		/// instruments.
		/// </summary>
		public static bool IsSameInstrument(ref InstrumentInfo desInstrument, ref InstrumentInfo srcInstrument)
		{
			bool result = true;
			if(	desInstrument.name != srcInstrument.name 
				|| desInstrument.instrumModel!=srcInstrument.instrumModel 
				|| desInstrument.instrumRemarks!=srcInstrument.instrumRemarks
				|| desInstrument.itemType!=srcInstrument.itemType
				|| desInstrument.disabled != srcInstrument.disabled
				|| desInstrument.commuMode != srcInstrument.commuMode
                || desInstrument.encodeMode != srcInstrument.encodeMode 
				)
			{
				result = false;
			}

			if(CommuMode.ComMode == desInstrument.commuMode)
			{
				if( desInstrument.comInterfacePara.bps != srcInstrument.comInterfacePara.bps
					|| desInstrument.comInterfacePara.comNum != srcInstrument.comInterfacePara.comNum
					|| desInstrument.comInterfacePara.hand != srcInstrument.comInterfacePara.hand
					|| desInstrument.comInterfacePara.parity != srcInstrument.comInterfacePara.parity
					|| desInstrument.comInterfacePara.protocol != srcInstrument.comInterfacePara.protocol
					)
				{
					result =  false;
				}
			}

			if(CommuMode.NetMode == desInstrument.commuMode)
			{
				if( desInstrument.netInterfacePara.ipAddress != srcInstrument.netInterfacePara.ipAddress
					|| desInstrument.netInterfacePara.port != srcInstrument.netInterfacePara.port
					|| desInstrument.netInterfacePara.protocol != srcInstrument.netInterfacePara.protocol
					)
				{
					result = false;
				}
			}

			return result;
		}
	}
}
