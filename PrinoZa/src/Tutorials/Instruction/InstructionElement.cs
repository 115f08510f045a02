/*
 * Common base type for tutorial instruction elements; it holds no state.
 */
namespace PrinoZa.Tutorials.Instruction
{
	public abstract class InstructionElement
	{
		protected InstructionElement ()
		{
		}
	}
}
