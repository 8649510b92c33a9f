// Part of the PlayMaker stand-in: the FSM variable types that actions' fields hold (a field bound to a named variable shares its instance).
namespace HutongGames.PlayMaker
{
    public abstract class NamedVariable
    {
        public string Name { get; set; }
    }

    public class FsmFloat : NamedVariable
    {
        public float Value { get; set; }
    }

    public class FsmInt : NamedVariable
    {
        public int Value { get; set; }
    }

    public class FsmBool : NamedVariable
    {
        public FsmBool()
        {
        }

        public FsmBool(bool value)
        {
            Value = value;
        }

        public bool Value { get; set; }
    }

    public class FsmArray : NamedVariable
    {
        private object[] m_values = new object[0];

        public object[] Values
        {
            get { return m_values; }
            set { m_values = value ?? new object[0]; }
        }
    }

    public class FsmEvent
    {
        public FsmEvent(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
