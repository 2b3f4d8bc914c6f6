/*
 * Contract for producing a plugin object from a DXP client.
 */
namespace CSharpPlugin
{
   public interface IPluginFactory
   {
      /// <summary>
      /// Returns a plain object, so callers must cast the result.
      /// </summary>
      object InvokePluginFactory(DXP.IClient  client);
   }
}
