/*
 * Plain record that pairs an Id with a version number kept as text.
 */
namespace Zenrizo.Business.Objects.Configuracoes
{
    public class Versao
    {
        public virtual int Id { get; set; }

        public virtual string NumeroVersao { get; set; }
    }
}
