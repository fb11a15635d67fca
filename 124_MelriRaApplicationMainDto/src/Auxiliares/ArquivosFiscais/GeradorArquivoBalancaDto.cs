/*
 * Carries the options for producing a scale file: the scale brand, a price table, a department, a
 * date-printing flag and an Alnolor file pattern. A Null subclass fixes each option to a default
 * value.
 */
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    [KnownType(typeof(GeradorArquivoBalancaDtoNull))]
    public class GeradorArquivoBalancaDto
    {
        public virtual Balanca Marca { get; set; } = Balanca.Micheletti;
        /// <summary>
        /// Starts as a TabelaPrecoDtoNull rather than null, so readers can use it without a null
        /// check unless a caller assigns null.
        /// </summary>
        public virtual TabelaPrecoDto TabelaPreco { get; set; } = new TabelaPrecoDtoNull();
        /// <summary>
        /// Departamento and PadraoArquivoAlnolor start at their enum zero values until set.
        /// </summary>
        public virtual Departamento Departamento { get; set; }
        public virtual bool ImprimirDataNaEmbalagemDaEtiqueta { get; set; }
        public virtual PadraoArquivoAlnolor PadraoArquivoAlnolor { get; set; }
    }

    public class GeradorArquivoBalancaDtoNull : GeradorArquivoBalancaDto
    {
        public override Balanca Marca { get => Balanca.Micheletti; }
        /// <summary>
        /// Builds a new TabelaPrecoDtoNull on each read, so two reads never return the same
        /// instance.
        /// </summary>
        public override TabelaPrecoDto TabelaPreco { get => new TabelaPrecoDtoNull(); }
        public override Departamento Departamento { get => Departamento.Todos; }
        public override bool ImprimirDataNaEmbalagemDaEtiqueta { get => false; }
        public override PadraoArquivoAlnolor PadraoArquivoAlnolor { get => PadraoArquivoAlnolor.P1; }
    }
}
