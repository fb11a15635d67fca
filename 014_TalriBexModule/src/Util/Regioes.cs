/*
 * Region name constants; nameof makes each value equal its identifier, so AreaDialogo is
 * "AreaDialogo".
 */
namespace TalriBex.Module.Util
{
    public class Regioes
    {
        public const string AreaTrabalho = nameof(AreaTrabalho);
        public const string AreaDialogo = nameof(AreaDialogo);
        public const string AreaTrabalhoModulo = nameof(AreaTrabalhoModulo);
    }
}
