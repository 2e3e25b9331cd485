/*
 * Wraps table loading in a lazily created singleton with a loaded flag. Load runs LoadTable only
 * while m_isLoad is false and then sets it, and Clear empties every table through TableLoad.Clear
 * and resets the flag so that the next Load runs again.
 */
namespace Table
{
    public class TableManager
    {
        #region 字段
        private static TableManager m_instance = null;
        public bool m_isLoad;
        #endregion

        public static TableManager Instance
        {
            get
            {
                // The first access creates the instance and runs Initialize, which starts the flag
                // at false.
                if (m_instance == null)
                {
                    m_instance = new TableManager();
                    m_instance.Initialize();
                }
                return m_instance;
            }
        }
        public void Initialize()
        {
            m_isLoad = false;
        }
        #region 加载表格
        public void LoadTable()
        {
        }

        #endregion

        #region Load
        public void Load()
        {
            if (!m_isLoad)
            {
                LoadTable();
                m_isLoad = true;
            }
        }
        #endregion

        #region Clear
        public void Clear()
        {
            TableLoad.Clear();
            m_isLoad = false;
        }
        #endregion
    }
}
