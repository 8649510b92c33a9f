/*
 * Circuit node built from a diagram string, with CircuitLeft and CircuitRight nodes and a bool
 * output.
 */
using Game.Graph;

namespace Game.Wonderland.Circuit
{
	public interface ICircuitNode
	{
		void Init(IGraphManager p_graph_manager, string p_circuit_diagram);

		bool CircuitOut { get; }

		ICircuitNode CircuitLeft { get; }

		ICircuitNode CircuitRight { get; }


		string GetDescription();
	}
}
