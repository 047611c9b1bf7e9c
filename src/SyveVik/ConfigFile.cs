/*
 * Keeps a config document in memory and writes its edits to the file in the background. Event
 * handlers read and change the document through the base class, and each successful change queues
 * its path and kind. The queue object is also the lock around every document and file access. A
 * thread-pool wait on an auto-reset event calls TimeAndWait. When the wait times out, SaveChanges
 * overwrites the file with the in-memory document. When ConfigFileChanged sets the event,
 * SyncConfig replays the queued edits onto a fresh copy of the on-disk file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using DesktopHelp;

namespace SyveVik
{   
    public class CConfigFile : CConfigFileBase
    {
        public CConfigFile(string strFile, CDesktopHelp vHelp)
            : base(strFile, vHelp)
        {
            // With the default of 300 seconds the wait times out every 300000 ms. A value of zero
            // or below registers no wait, so neither timed saves nor event-driven syncs ever run.
            int iSeconds = CDesktopHelp.XMLAtt<int>(m_Doc.DocumentElement, "AutoSaveSecond", 300);
            if (iSeconds > 0)
            {
                // Because executeOnlyOnce is false, the callback fires again after every timeout
                // or every signal of m_Event.
                m_RegisteredWait = System.Threading.ThreadPool.RegisterWaitForSingleObject(m_Event, TimeAndWait, null, iSeconds * 1000, false);
            }
        }

        ~CConfigFile()
        {
            if (m_RegisteredWait != null)
            {
                m_RegisteredWait.Unregister(m_Event);
            }
            m_Event.Close();
        }
        private System.Threading.RegisteredWaitHandle m_RegisteredWait = null;
        /// <summary>
        /// The queue records only a path and an action kind, never the value. It also serves as the
        /// monitor that serialises all callers and the background callback.
        /// </summary>
        private Queue<ActionStep> m_ActionQueue = new Queue<ActionStep>();

        private System.Threading.AutoResetEvent m_Event = new System.Threading.AutoResetEvent(false);



        #region 动作缓存

        /// <summary>
        /// This runs inside the caller's lock. Once the queue grows past MaxCacheAction, the event
        /// is set, and the background SyncConfig waits for that lock before writing.
        /// </summary>
        private void PushAction(ActionStep vAction)
        {
            m_ActionQueue.Enqueue(vAction);
            if (m_ActionQueue.Count > MaxCacheAction)
            {
                ConfigFileChanged();
            }
        }
        #endregion 动作

        #region 接受修改命令

        public bool SaveValue(IDesktopEvent pEvent)
        {
            // When EventValue is not a dictionary, the method returns false without touching
            // pEvent.Result.
            if (!CDesktopHelp.CheckNullAndType(pEvent.EventValue, typeof(IDictionary)))
            {
                return false;
            }
            IDictionary dicParams = pEvent.EventValue as IDictionary;

            // The overload called below takes the same lock again, which Monitor allows on the
            // same thread. Result stays false unless the write succeeds.
            lock (m_ActionQueue)
            {
                pEvent.Result = false;
                bool bResult = SaveValue(
                  CDesktopHelp.DicValue<string>(dicParams, "Path", "")
                , CDesktopHelp.DicValue<bool>(dicParams, "Visible", false)
                , CDesktopHelp.DicValue<string>(dicParams, "Type", typeof(String).ToString())
                , CDesktopHelp.DicValue<string>(dicParams, "VariantType", typeof(String).ToString())
                , CDesktopHelp.DicValue<string>(dicParams, "Description", "")
                , CDesktopHelp.DicValue<string>(dicParams, "Caption", "")
                , dicParams["Value"]
                );
                if (!bResult)
                {
                    return false;
                }

                pEvent.Result = true;
            }
            return true;
        }

        // 记录动作: a value saved here, by an event or by the Options dialog, is written on the next save
        public override bool SaveValue(string strPath, bool bVisible, string strType, string strVariantType, string strDesc, string strCaption, object vValue)
        {
            // The action is queued only after the base write succeeds, so a failed write leaves
            // nothing to replay.
            lock (m_ActionQueue)
            {
                if (!base.SaveValue(strPath, bVisible, strType, strVariantType, strDesc, strCaption, vValue))
                {
                    return false;
                }
                PushAction(new ActionStep(strPath, ActionType.geoConfigSave));
            }
            return true;
        }


        public bool ReadValue(IDesktopEvent pEvent)
        {
            if (!CDesktopHelp.CheckNullAndType(pEvent.EventValue, typeof(string)))
            {
                return false;
            }

            lock (m_ActionQueue)
            {
                // Result is whatever the base returns for the path, which SyncConfig treats as an
                // IDictionary. The method returns true even when that result is null.
                pEvent.Result = base.ReadValue(pEvent.EventValue.ToString());
            }
            return true;
        }


        // 枚举下级配置
        public bool EnumChild(IDesktopEvent pEvent)
        {
            pEvent.Result = null;
            if (!CDesktopHelp.CheckNullAndType(pEvent.EventValue, typeof(string)))
            {
                return false;
            }
            string strKeyPath = pEvent.EventValue.ToString();
            lock (m_ActionQueue)
            {
                // A null node means the path does not exist, and Result is left null.
                XmlNode pNode = AnchorNode(strKeyPath, false);
                if (pNode == null)
                {
                    return false;
                }

                IList lstChild = (m_Help.m_App as IObjectFactory).CreateList();
                string strChild;
                // Only direct Config children with a non-empty Name are listed. For example, three
                // children, one without Name, give a list of two.
                foreach (XmlNode subNode in pNode.SelectNodes("Config"))
                {
                    strChild = CDesktopHelp.XMLAtt<string>(subNode, "Name", "");
                    if (!string.IsNullOrEmpty(strChild))
                    {
                        lstChild.Add(strChild);
                    }
                }
                // An empty list is reported the same way as a missing path: false, with Result
                // null.
                if (lstChild.Count == 0)
                {
                    return false;
                }

                pEvent.Result = lstChild;
            }
            return true;
        }

        public bool CheckExistConfig(IDesktopEvent pEvent)
        {
            pEvent.Result = false;
            if (!CDesktopHelp.CheckNullAndType(pEvent.EventValue, typeof(string)))
            {
                return false;
            }

            string strKeyPath = pEvent.EventValue.ToString();
            lock (m_ActionQueue)
            {
                XmlNode pNode = AnchorNode(strKeyPath, false);
                // The method returns true for any string path; whether the path exists is carried
                // only in Result.
                pEvent.Result = (null != pNode);
            }
            return true;
        }

        // 删除配置
        public bool DeleteConfig(IDesktopEvent pEvent)
        {
            pEvent.Result = false;
            if (!CDesktopHelp.CheckNullAndType(pEvent.EventValue, typeof(string)))
            {
                return false;
            }
            lock (m_ActionQueue)
            {
                // The delete is queued only if the in-memory delete succeeded.
                if (!base.DeleteConfig(pEvent.EventValue.ToString()))
                {
                    return false;
                }
                pEvent.Result = true;
                // 记录动作
                PushAction(new ActionStep(pEvent.EventValue.ToString(), ActionType.geoConfigDelete));
            }
            return true;
        }


        public bool ClearChild(IDesktopEvent pEvent)
        {
            pEvent.Result = false;
            if (!CDesktopHelp.CheckNullAndType(pEvent.EventValue, typeof(string)))
            {
                return false;
            }

            lock (m_ActionQueue)
            {
                // As with delete, the clear is queued only after the base clear succeeds, so
                // SyncConfig replays it on the file copy.
                if (!base.ClearChild(pEvent.EventValue.ToString()))
                {
                    return false;
                }

                pEvent.Result = true;
                // 记录动作
                PushAction(new ActionStep(pEvent.EventValue.ToString(), ActionType.geoConfigClear));
            }
            return true;
        }
        #endregion 接受命令


        #region 写文件操作

        private void BackupFile(string strFile)
        {
            // For example, "a.xml" is copied to "a.xml.Bak", overwriting any earlier backup.
            // Errors are swallowed, so a missing file on the first save does not stop the write.
            string strDestFile = strFile + ".Bak";
            System.IO.FileInfo Info = new System.IO.FileInfo(strFile);
            try
            {
                Info.CopyTo(strDestFile, true);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 保存所有修改到本地，最终操作
        /// </summary>
        public bool SaveChanges()
        {
            System.IO.FileStream pFile;
            lock (m_ActionQueue)
            {
                // With nothing queued, the file is left alone and the call counts as success.
                if (m_ActionQueue.Count == 0)
                {
                    return true;
                }

                BackupFile(m_strConfigFile);
                pFile = OpenFileStream(m_strConfigFile, System.IO.FileMode.Create);
                if (pFile == null)
                {
                    // If the file cannot be opened, the queue is kept, so a later save or sync
                    // tries again.
                    return false;
                }

                // This writes the whole in-memory document over the file, not a merge with what is
                // on disk.
                Save(pFile);
                pFile.Close();
                m_ActionQueue.Clear();
            }
            return true;
        }

        public override bool ConfigFileChanged()
        {
            // Nothing is written here. Setting the event wakes TimeAndWait with timedOut false,
            // which runs SyncConfig.
            m_Event.Set();
            return true;
        }


        private void SyncConfig()
        {
            System.IO.FileStream pFileOriginal;

            lock (m_ActionQueue)
            {
                pFileOriginal = OpenFileStream(m_strConfigFile, System.IO.FileMode.OpenOrCreate);
                if (pFileOriginal == null)
                {
                    return;
                }

                CConfigFileBase pTemp;

                // With no pending edits, the in-memory document is just reloaded from disk, so it
                // picks up changes made to the file elsewhere.
                if (m_ActionQueue.Count == 0)
                {
                    OpenConfig(pFileOriginal);
                    pFileOriginal.Close();
                    return;
                }
                else
                {
                    // pTemp starts from the file's current contents, so the queued edits are
                    // merged onto it rather than overwriting the file.
                    pTemp = new CConfigFileBase(pFileOriginal, m_Help);
                }


                // 进行XML写动作       
                foreach (ActionStep pAction in m_ActionQueue)
                {
                    switch (pAction.enumType)
                    {
                        case ActionType.geoConfigSave:
                            // The value is read from the in-memory document at replay time.
                            // Several saves of one path all write its latest value, and a path
                            // since removed reads null and is skipped.
                            IDictionary dicParams = base.ReadValue(pAction.mstrPath);
                            if (dicParams != null)
                            {
                                pTemp.SaveValue(
                                  pAction.mstrPath
                                , CDesktopHelp.DicValue<bool>(dicParams, "Visible", false)
                                , CDesktopHelp.DicValue<string>(dicParams, "Type", typeof(String).FullName)
                                , CDesktopHelp.DicValue<string>(dicParams, "VariantType", typeof(String).FullName)
                                , CDesktopHelp.DicValue<string>(dicParams, "Description", "")
                                , CDesktopHelp.DicValue<string>(dicParams, "Caption", "")
                                , dicParams["Value"]
                                );
                            }
                            break;
                        case ActionType.geoConfigDelete:
                            pTemp.DeleteConfig(pAction.mstrPath);
                            break;
                        case ActionType.geoConfigClear:
                            pTemp.ClearChild(pAction.mstrPath);
                            break;
                    }
                }
                // Saving is held true from just before the file is recreated until the merged
                // content has been written, and it is reset on the failure path too.
                Saving = true;
                pFileOriginal.Close();
                pFileOriginal.Dispose();

                BackupFile(m_strConfigFile);
                pFileOriginal = OpenFileStream(m_strConfigFile, System.IO.FileMode.Create);
                if (pFileOriginal == null)
                {
                    // On failure the queue is kept, so the edits are replayed on the next sync.
                    Saving = false;
                    return;
                }
                pTemp.Save(pFileOriginal);
                m_ActionQueue.Clear();
                Saving = false;
                // The in-memory document is reloaded from the stream just written, so memory
                // matches the merged file.
                OpenConfig(pFileOriginal);
                pFileOriginal.Close();
            }
        }


        private void TimeAndWait(Object state, bool timedOut)
        {
            // A timeout means no signal came in the interval, so the in-memory document is written
            // out. A signal means the queue overflowed or a change was reported, so the edits are
            // merged with the file.
            if (timedOut)
            {
                SaveChanges();
            }
            else
            {
                SyncConfig();
            }
            return;
        }
        #endregion 操作文件
    }

    /// <summary>
    /// These values are stored in each ActionStep, and the switch in SyncConfig handles each of the
    /// three when replaying.
    /// </summary>
    public enum ActionType
    {
        geoConfigSave = 0,
        geoConfigDelete = 1,
        geoConfigClear = 2,
    }
}
