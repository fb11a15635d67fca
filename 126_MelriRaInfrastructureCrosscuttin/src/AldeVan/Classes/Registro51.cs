/*
 * Type 51 record whose two values can be set only from within this class or a subclass; ObterLinha
 * returns the empty string.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro51 : IRegistro
    {
        public string Tipo => "51";
        public string IdentificacaoProcessoOuAtoConcessorio { get; protected set; }
        public int IndicadorOrigem { get; protected set; }
        public string ObterLinha() => string.Empty;
    }
}
