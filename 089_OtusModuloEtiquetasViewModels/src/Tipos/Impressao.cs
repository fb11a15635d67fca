/*
 * Declares the contract every label data entry meets and the integer codes naming each kind of
 * text a label can show. IDado entries live in the DadosTemporarios list of the search view
 * models, which call SetarQuantidadeEtiquetas on each entry when the labels-per-item count
 * changes. The TiposTexto codes cover product, person and address, lot, object, movement, volume,
 * carrier and movement-item fields.
 */
namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    /// <summary>
    /// DadoPessoa and DadoProduto entries are stored through this interface in the
    /// Lista&lt;IDado&gt; that the search filters fill.
    /// </summary>
    public interface IDado
    {
        /// <summary>
        /// Each entry exposes a Lista&lt;IDado&gt; of its own rather than a flat set of values.
        /// </summary>
        Lista<IDado> DadosRelatorio { get; }
        /// <summary>
        /// PreencherNumeroEtiquetasPorItem calls this on every entry in the list, passing the
        /// filter's NumeroEtiquetasPorItem, whenever that count changes. In the quantity-available
        /// base, it also runs when UtilizarQuantidadeDisponivel changes.
        /// </summary>
        void SetarQuantidadeEtiquetas(long quantidadeEtiquetas);
    }

    /// <summary>
    /// Values run consecutively from 1 to 103, with no gaps or repeats. Because they are const, the
    /// compiler copies them into each assembly that uses them, and those assemblies must be rebuilt
    /// if a value changes. A new kind added at the end with the next number leaves every existing
    /// value unchanged.
    /// </summary>
    public static class TiposTexto
    {
        public const int Descricao                            = 1;
        public const int CodigoInterno                        = 2;
        public const int Caracteristica                       = 3;
        public const int UnidadeMedida                        = 4;
        public const int Marca                                = 5;
        public const int Observacao                           = 6;
        public const int Localizacao                          = 7;
        public const int GradeLinha                           = 8;
        public const int GradeColuna                          = 9;
        public const int DescricaoGradeLinhaColuna            = 10;
        public const int Quantidade                           = 11;
        public const int PrecoCusto                           = 12;
        public const int PrecoVenda                           = 13;
        public const int PesoLiquido                          = 14;
        public const int PesoBruto                            = 15;
        public const int CodigoBarras                         = 16;
        /// <summary>
        /// Person and address codes, main address first and then delivery, continue from here up to
        /// Email.
        /// </summary>
        public const int Nome                                 = 17;
        public const int Telefone                             = 18;
        public const int EnderecoPrincipal                    = 19;
        public const int EnderecoPrincipalBairro              = 20;
        public const int EnderecoPrincipalCep                 = 21;
        public const int EnderecoPrincipalMunicipio           = 22;
        public const int EnderecoPrincipalUf                  = 23;
        public const int EnderecoPrincipalPais                = 24;
        public const int EnderecoEntrega                      = 25;
        public const int EnderecoEntregaBairro                = 26;
        public const int EnderecoEntregaCep                   = 27;
        public const int EnderecoEntregaMunicipio             = 28;
        public const int EnderecoEntregaUf                    = 29;
        public const int EnderecoEntregaPais                  = 30;
        public const int NomeFantasia                         = 31;
        public const int Responsavel                          = 32;
        public const int Documento                            = 33;
        public const int Email                                = 34;
        /// <summary>
        /// Personalizado through DataUltimaCompra mix general label kinds. The main and delivery
        /// address numbers appear only later, at 41 and 42, apart from their address groups.
        /// </summary>
        public const int Personalizado                        = 35;
        public const int PrecoReferencia                      = 36;
        public const int DescricaoPrecoReferencia             = 37;
        public const int Imagem                               = 38;
        public const int DataUltimaCompra                     = 39;
        public const int CodigoInternoFormatoCodigoBarra      = 40;
        public const int EnderecoPrincipalNumero              = 41;
        public const int EnderecoEntregaNumero                = 42;
        public const int DataImpressao                        = 43;
        public const int HoraImpressao                        = 44;
        /// <summary>
        /// Lot, serial and production-order date codes.
        /// </summary>
        public const int Lote                                 = 45;
        public const int Serial                               = 46;
        public const int DataFabricacaoLote                   = 47;
        public const int DataValidadeLote                     = 48;
        public const int DataConclusaoOrdemProducao           = 49;
        public const int PrecoVendaTabelaPreco                = 50;
        public const int CondicaoEspecial                     = 51;
        /// <summary>
        /// Codes 52 to 60 and 100 to 103 all describe the object; the last four sit at the end,
        /// separate from this group.
        /// </summary>
        public const int ObjetoDescricao                      = 52;
        public const int ObjetoSerial                         = 53;
        public const int ObjetoPlaca                          = 54;
        public const int ObjetoChassi                         = 55;
        public const int ObjetoModelo                         = 56;
        public const int ObjetoMarca                          = 57;
        public const int ObjetoRenavam                        = 58;
        public const int ObjetoCor                            = 59;
        public const int ObjetoAnoFabricacao                  = 60;
        public const int Defeito                              = 61;
        public const int Diagnostico                          = 62;
        public const int DataGarantia                         = 63;
        /// <summary>
        /// Movement header codes, followed by volume (73 to 78), carrier (79 to 81) and movement
        /// item (82 to 90).
        /// </summary>
        public const int MovimentacaoNumero                   = 64;
        public const int MovimentacaoDataEmissao              = 65;
        public const int MovimentacaoTotal                    = 66;
        public const int MovimentacaoChaveAcesso              = 67;
        public const int MovimentacaoNomeTecnicoResponsavel   = 68;
        public const int MovimentacaoNomeVendedorResponsavel  = 69;
        public const int MovimentacaoDescricaoPrioridade      = 70;
        public const int MovimentacaoTotalPesoBruto           = 71;
        public const int MovimentacaoTotalPesoLiquido         = 72;
        public const int VolumeQuantidade                     = 73;
        public const int VolumeMarca                          = 74;
        public const int VolumeEspecie                        = 75;
        public const int VolumeNumeracao                      = 76;
        public const int VolumePesoLiquido                    = 77;
        public const int VolumePesoBruto                      = 78;
        public const int TransportadoraNome                   = 79;
        public const int TransportadoraNomeFantasia           = 80;
        public const int TransportadoraDocumento              = 81;
        public const int MovimentacaoItemQuantidade           = 82;
        public const int MovimentacaoItemDescricao            = 83;
        public const int MovimentacaoItemTotal                = 84;
        public const int MovimentacaoItemUnidade              = 85;
        public const int MovimentacaoItemTotalPesoLiquido     = 86;
        public const int MovimentacaoItemTotalPesoBruto       = 87;
        public const int MovimentacaoItemObservacao           = 88;
        public const int MovimentacaoItemCodigoInterno        = 89;
        public const int MovimentacaoItemCodigoBarras         = 90;
        /// <summary>
        /// From Link on, codes are appended at the end rather than next to related ones. For
        /// example, CodigoBarrasTributavel is 92 while CodigoBarras is 16, and VolumeContador at 94
        /// is apart from the volume group.
        /// </summary>
        public const int Link                                 = 91;
        public const int CodigoBarrasTributavel               = 92;
        public const int MovimentacaoItemCodigoBarrasTributavel = 93;
        public const int VolumeContador                       = 94;
        public const int MovimentacaoItemInformacaoEstoque    = 95;
        public const int CondicaoEspecialN                    = 96;
        public const int CondicaoEspecialX                    = 97;
        public const int PrecoVendaCadastro                   = 98;
        public const int PrecoVendaPromocional                = 99;
        public const int ObjetoCilindrada                     = 100;
        public const int ObjetoPotencia                       = 101;
        public const int ObjetoMotor                          = 102;
        public const int ObjetoSegmento                       = 103;
    }
}
