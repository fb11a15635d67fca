/*
 * Describes the label data source for individual movement items. The constructor registers every
 * field a label of this kind can print: person and address fields, movement header fields, then
 * item fields. It then sorts them by code, installs an item filter and seeds one sample record for
 * previews. ExecutarPesquisa later narrows the loaded records by person name. The base class
 * receives an OrigemDadosMovimentacaoItem, and Campos, Filtro, DataExemplo, ListaPesquisa and
 * _listaPesquisaTemporaria are inherited from OrigemDado.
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
    public class MovimentacaoItem : OrigemDado
    {
        public MovimentacaoItem()
            : base(new OrigemDadosMovimentacaoItem())
        {
            // These are the person, phone, main and delivery address, trade name, responsible
            // person, document, e-mail and note fields, the same set the other movement sources
            // register.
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


            // Movement header fields, followed by the print date and print time fields.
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

            // Fields for a single item: quantity, description, unit, total, net and gross weight,
            // note, internal code, the two barcodes and stock information.
            Campos.Adicionar(new MovimentacaoItemQuantidadeViewModel());
            Campos.Adicionar(new MovimentacaoItemDescricaoViewModel());
            Campos.Adicionar(new MovimentacaoItemUnidadeViewModel());
            Campos.Adicionar(new MovimentacaoItemTotalViewModel());
            Campos.Adicionar(new MovimentacaoItemTotalPesoLiquidoViewModel());
            Campos.Adicionar(new MovimentacaoItemTotalPesoBrutoViewModel());
            Campos.Adicionar(new MovimentacaoItemObservacaoViewModel());
            Campos.Adicionar(new MovimentacaoItemCodigoInternoViewModel());
            Campos.Adicionar(new MovimentacaoItemCodigoBarrasViewModel());
            Campos.Adicionar(new MovimentacaoItemCodigoBarrasTributavelViewModel());
            Campos.Adicionar(new MovimentacaoItemInformacaoEstoqueViewModel());

            // The sort runs after every addition, so the final field order comes from each field's
            // Codigo and not from the order of the calls above. A new field can be added anywhere
            // in the list.
            Campos.Ordenar(x => x.Codigo);
            Filtro = new MovimentacaoItemFiltroViewModel();

            // The sample record is positional, so its arguments must follow the
            // DadoMovimentacaoItem constructor order exactly. Most arguments are strings, so a
            // shifted argument still compiles but shows its text under the wrong field.
            // DateTime.Now is read once here, which makes the sample emission date the
            // construction time.
            DataExemplo.Adicionar(
                new DadoMovimentacaoItem("Nome da pessoa", "Telefone", "Endereço principal", 
                "Número principal", "Bairro principal", "Cep principal", "Município principal", "Uf principal", "País principal",
                "Endereço entrega", "Número entrega", "Bairro entrega", "CEP entrega", "Município entrega", "Uf entrega", "País entrega",
                "Nome fantasia", "Responsável", "Documento CPF", "Documento CNPJ", "E-mail",
                1, "Observação",
                1, DateTime.Now, 1, "Movimentação chave acesso", "Movimentação técnico responsável", "Movimentação vendedor responsável",
                "Movimentação prioridade", 0, 0,
                1, "Item descrição", "Unidade item", 1, 1, 1, "Item observação", "Item código interno",
                "7891234567891", "7891234567891", "Lote, Grade, Serial"));

            
        }

        public override void ExecutarPesquisa(string informacao)
        {
            // Keeps the temporary list items whose Nome contains the search text, with both sides
            // stripped of diacritics and lower-cased. Searching "jose" matches "José Silva". When
            // the normalized search text is empty, every name matches. An item that is not a
            // DadoMovimentacaoItem throws InvalidCastException at the cast.
            ListaPesquisa.Adicionar(
                _listaPesquisaTemporaria.Itens.Where(
                    x => ((DadoMovimentacaoItem)x).Nome.RemoveDiacritics().ToLower().Contains(informacao.RemoveDiacritics().ToLower())));
        }
    }
}
