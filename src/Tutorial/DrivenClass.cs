namespace Tutorial
{
    /// <summary>
    /// The class that DrivenClassExtensions extends: a BaseClass with a data field and a generic
    /// method, exposed to Lua like its base.
    /// </summary>
    public class DrivenClass : BaseClass
    {
        public int DMF { get; set; }

        public void GenericMethod<T>()
        {
            UnityEngine.Debug.Log("GenericMethod<" + typeof(T) + ">");
        }
    }
}
