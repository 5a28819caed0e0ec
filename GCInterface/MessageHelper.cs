using System;
using System.Collections.Generic;
using System.IO;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// Frames messages for a stream socket and rebuilds them from received bytes. A frame is the
    /// body's length (int), the message id (int) and the body. Bytes of a frame that is not yet
    /// complete are kept for the next call.
    /// </summary>
    public class MessageHelper : IDisposable
    {
        /// <summary>
        /// Where a helper's bytes go.
        /// </summary>
        public delegate void SendDataDelegate(byte[] aData);

        // Larger frames are taken as bad data.
        private const int MaxFrameLength = 1024 * 1024;

        private readonly bool m_bLogMessages;
        private MemoryStream m_Pending = new MemoryStream();

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="aLogMessages">Logs the id of each message received.</param>
        public MessageHelper(bool aLogMessages)
        {
            m_bLogMessages = aLogMessages;
        }

        /// <summary>
        /// The framed bytes of the messages, one after the other, ready to send at once.
        /// </summary>
        public byte[] SendMessage(params BinnaryMessage[] aMessages)
        {
            MemoryStream lStream = new MemoryStream();
            BinaryWriter lWriter = new BinaryWriter(lStream);
            foreach (BinnaryMessage lMessage in aMessages)
            {
                MemoryStream lBody = new MemoryStream();
                lMessage.Write(new BinaryWriter(lBody));
                lWriter.Write((int)lBody.Length);
                lWriter.Write((int)lMessage.PayLoad);
                lWriter.Write(lBody.GetBuffer(), 0, (int)lBody.Length);
            }
            return lStream.ToArray();
        }

        /// <summary>
        /// Adds received bytes and returns in aMessages every message they complete (null when
        /// none). False means bad data: an unknown id, a wrong length or a body that doesn't read.
        /// </summary>
        public bool ProcessData(SendDataDelegate aSendDelegate, byte[] aData, int aLength, ref BinnaryMessage[] aMessages)
        {
            List<BinnaryMessage> lMessages = new List<BinnaryMessage>();
            lock (this)
            {
                m_Pending.Write(aData, 0, aLength);
                byte[] lBuffer = m_Pending.GetBuffer();
                int lTotal = (int)m_Pending.Length;
                int lPosition = 0;
                try
                {
                    while (lTotal - lPosition >= 8)
                    {
                        int lBodyLength = BitConverter.ToInt32(lBuffer, lPosition);
                        BinnaryMessageID lID = (BinnaryMessageID)BitConverter.ToInt32(lBuffer, lPosition + 4);
                        if (lBodyLength < 0 || lBodyLength > MaxFrameLength)
                        {
                            return false;
                        }
                        if (lTotal - lPosition - 8 < lBodyLength)
                        {
                            break;
                        }
                        BinnaryMessage lMessage = BinaryMessageFactory.Create(lID);
                        if (lMessage == null)
                        {
                            return false;
                        }
                        MemoryStream lBody = new MemoryStream(lBuffer, lPosition + 8, lBodyLength);
                        lMessage.Read(new BinaryReader(lBody));
                        if (lBody.Position != lBodyLength)
                        {
                            return false;
                        }
                        if (m_bLogMessages)
                        {
                            Logger.InstanceData().LogInfo("Received " + lID);
                        }
                        lMessages.Add(lMessage);
                        lPosition += 8 + lBodyLength;
                    }
                }
                catch (Exception ex)
                {
                    Logger.InstanceData().LogException(ex);
                    return false;
                }
                // Keep only the incomplete rest.
                MemoryStream lRest = new MemoryStream();
                lRest.Write(lBuffer, lPosition, lTotal - lPosition);
                m_Pending = lRest;
            }
            aMessages = lMessages.Count > 0 ? lMessages.ToArray() : null;
            return true;
        }

        /// <summary>
        /// Drops any partial frame.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                m_Pending = new MemoryStream();
            }
        }
    }
}
