namespace Game.PVE
{
    public struct AttachmentArchiveData
    {
        /// <summary>
        /// Derived from the code: records without this flag are not written back.
        /// </summary>
        private bool m_have_record; // If this custom attachment is a new one without archive, we never write down this attachment, thus make invalid.
        private int m_attachment_id;
        private int m_angle;
        /// <summary>
        /// Derived from the code: the attachment's own dynamic node id, not a key dot id.
        /// </summary>
        private int m_node_id; // This is our dynamic attachment node id. Beware!
        private bool m_exist_in_scene;

        public bool HaveRecord
        {
            get { return m_have_record;  }
            set { m_have_record = value; }
        }

        public int AttachmentId
        {
            get { return m_attachment_id;  }
            set { m_attachment_id = value;  }
        }

        public int Angle
        {
            get { return m_angle;  }
            set { m_angle = value;  }
        }

        public int NodeId
        {
            get { return m_node_id;  }
            set { m_node_id = value;  }
        }

        public bool ExistInScene
        {
            get { return m_exist_in_scene;  }
            set { m_exist_in_scene = value;  }
        }
    }
}
