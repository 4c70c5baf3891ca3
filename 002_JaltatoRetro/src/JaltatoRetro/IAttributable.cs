/*
 * Declares a single SetUpAttributes hook in the JaltatoRetro namespace.
 */
namespace JaltatoRetro
{
	public interface IAttributable{
					
		void SetUpAttributes();
		
	}
	
}
