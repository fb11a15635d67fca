/*
 * Describes the label data source for movement volumes. The constructor registers the shared
 * person and address fields, the volume fields, the movement header fields, the carrier fields and
 * a volume counter. It then sorts them by code, installs a volume filter and adds one sample
 * record used for previews. The base class receives an OrigemDadosMovimentacaoVolume.
 * ExecutarPesquisa narrows the loaded records by person name.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.Xpf.Printing;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Application.Main.Wcf.Client.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensDadosEtiqueta;
using Otus.Modulo.Etiquetas.Resources;
using Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao;
using Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class MovimentacaoVolume : OrigemDado
    {
        public MovimentacaoVolume()
            : base(new OrigemDadosMovimentacaoVolume())
        {
            // These are the person, phone, main and delivery address, trade name, responsible
            // person, document, e-mail and note fields common to the movement sources.
            Campos.Adicionar(new NomeViewModel());
            Campos.Adicionar(new TelefoneViewModel());
            Campos.Adicionar(new EnderecoPrincipalViewModel());
            Campos.Adicionar(new EnderecoPrincipalNumeroViewModel());
            Campos.Adicionar(new EnderecoPrincipalBairroViewModel());
            Campos.Adicionar(new EnderecoPrincipalCepViewModel());
            Campos.Adicionar(new EnderecoPrincipalMunicipioViewModel());
            Campos.Adicionar(new EnderecoPrincipalUfViewModel());
            Campos.Adicionar(new EnderecoPrincipalPaisViewModel());
            Campos.Adicionar(new EnderecoEntregaViewModel());
            Campos.Adicionar(new EnderecoEntregaNumeroViewModel());
            Campos.Adicionar(new EnderecoEntregaBairroViewModel());
            Campos.Adicionar(new EnderecoEntregaCepViewModel());
            Campos.Adicionar(new EnderecoEntregaMunicipioViewModel());
            Campos.Adicionar(new EnderecoEntregaUfViewModel());
            Campos.Adicionar(new EnderecoEntregaPaisViewModel());
            Campos.Adicionar(new NomeFantasiaViewModel());
            Campos.Adicionar(new ResponsavelViewModel());
            Campos.Adicionar(new DocumentoViewModel());
            Campos.Adicionar(new EmailViewModel());
            Campos.Adicionar(new ObservacaoViewModel());

            // Volume fields: quantity, species, brand, numbering, and net and gross weight.
            Campos.Adicionar(new VolumeQuantidadeViewModel());
            Campos.Adicionar(new VolumeEspecieViewModel());
            Campos.Adicionar(new VolumeMarcaViewModel());
            Campos.Adicionar(new VolumeNumeracaoViewModel());
            Campos.Adicionar(new VolumePesoLiquidoViewModel());
            Campos.Adicionar(new VolumePesoBrutoViewModel());

            // Movement header fields, plus the print date and time.
            Campos.Adicionar(new MovimentacaoNumeroViewModel());
            Campos.Adicionar(new MovimentacaoDataEmissaoViewModel());
            Campos.Adicionar(new MovimentacaoTotalViewModel());
            Campos.Adicionar(new MovimentacaoChaveAcessoViewModel());
            Campos.Adicionar(new MovimentacaoNomeTecnicoResponsavelViewModel());
            Campos.Adicionar(new MovimentacaoNomeVendedorResponsavelViewModel());
            Campos.Adicionar(new MovimentacaoDescricaoPrioridadeViewModel());
            Campos.Adicionar(new MovimentacaoTotalPesoBrutoViewModel());
            Campos.Adicionar(new MovimentacaoTotalPesoLiquidoViewModel());
            Campos.Adicionar(new DataImpressaoViewModel());
            Campos.Adicionar(new HoraImpressaoViewModel());

            // Carrier fields: name, trade name and document.
            Campos.Adicionar(new TransportadoraNomeViewModel());
            Campos.Adicionar(new TransportadoraNomeFantasiaViewModel());
            Campos.Adicionar(new TransportadoraDocumentoViewModel());

            // The counter is added last, but the sort below still places it by its code.
            Campos.Adicionar(new VolumeContadorViewModel());            
            
            // The field order comes from Codigo, not from the order of the calls above.
            Campos.Ordenar(x => x.Codigo);
            Filtro = new MovimentacaoVolumeFiltroViewModel();

            // The sample record is positional and must follow the DadoMovimentacaoVolume
            // constructor order. Misplaced string arguments still compile but label the wrong
            // fields. DateTime.Now is captured at construction. The final argument is the text
            // "1/1", not a number.
            DataExemplo.Adicionar(
                new DadoMovimentacaoVolume("Nome da pessoa", "Telefone", "Endereço principal",
                "Número principal", "Bairro principal", "Cep principal", "Município principal", "Uf principal", "País principal",
                "Endereço entrega", "Número entrega", "Bairro entrega", "CEP entrega", "Município entrega", "Uf entrega", "País entrega",
                "Nome fantasia", "Responsável", "Documento CPF", "Documento CNPJ", "E-mail",
                1, "Observação",
                1, "Volume espécie", "Volume marca", "Volume Numeração", 1, 1,
                1, DateTime.Now, 1, "Movimentação chave acesso", "Movimentação técnico responsável", "Movimentação vendedor responsável",
                "Movimentação prioridade", 0, 0,
                "Transportadora nome", "Transportadora nome fantasia", "Transportadora documento", "1/1"));
        }

        public override void ExecutarPesquisa(string informacao)
        {
            // Keeps the temporary list items whose Nome contains the search text, with both sides
            // stripped of diacritics and lower-cased, so "sao" matches "São". When the normalized
            // search text is empty, every name matches. A non-DadoMovimentacaoVolume item throws
            // InvalidCastException at the cast.
            ListaPesquisa.Adicionar(
                _listaPesquisaTemporaria.Itens.Where(
                    x => ((DadoMovimentacaoVolume)x).Nome.RemoveDiacritics().ToLower().Contains(informacao.RemoveDiacritics().ToLower())));
        }
    }
}
