/*
 * Holds the automation settings as wrapper objects: two ListaDto, five InteiroDto and two
 * BoleanoDto properties. Each starts as its Null subclass, so a new instance has no null property
 * until a caller assigns one.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public  class AutomacaoDto
    {
        public virtual ListaDto RelatoriosGeracaoAutomatica { get; set; } = new ListaDtoNull();

        public virtual InteiroDto DiaGeracaoAutomatica { get; set; } = new InteiroDtoNull();

        public virtual BoleanoDto EnviarRelatoriosParaPortalContador { get; set; } = new BoleanoDtoNull();

        public virtual ListaDto ArquivosFiscaisGeracaoAutomatica { get; set; } = new ListaDtoNull();

        public virtual InteiroDto DiaGeracaoArquivosFiscais { get; set; } = new InteiroDtoNull();

        public virtual BoleanoDto EnviarArquivosFiscaisParaPortalContador { get; set; } = new BoleanoDtoNull();

        /// <summary>
        /// The three interval properties are in minutes; nothing here checks that the wrapped value
        /// is positive.
        /// </summary>
        public virtual InteiroDto IntervaloRegeneracaoBalancaMinutos { get; set; } = new InteiroDtoNull();

        public virtual InteiroDto IntervaloRegeneracaoTerminalConsultaMinutos { get; set; } = new InteiroDtoNull();

        public virtual InteiroDto IntervaloRegeneracaoEtiquetasMinutos { get; set; } = new InteiroDtoNull();
    }
}
