/*
 * Describes the label data source for movements that carry object details. The constructor
 * registers the person and address fields, the object fields (description, serial, plate, chassis,
 * model, brand, renavam, colour, manufacture year, defect, diagnosis, warranty date, displacement,
 * power, engine, segment) and the movement header fields. It then sorts them by code, installs an
 * object filter and adds one sample record. Unlike the item and volume sources, its base receives
 * a plain OrigemDadosMovimentacao. ExecutarPesquisa filters the loaded records by person name.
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
    public class MovimentacaoObjeto : OrigemDado
    {
        public MovimentacaoObjeto()
            : base(new OrigemDadosMovimentacao())
        {
            // These are the person, phone, main and delivery address, trade name, responsible
            // person, document, e-mail and note fields shared with the other movement sources.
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
            // Object and service fields: description, identifiers, model, brand, colour,
            // manufacture year, defect, diagnosis and warranty date.
            Campos.Adicionar(new ObjetoDescricaoViewModel());
            Campos.Adicionar(new ObjetoSerialViewModel());
            Campos.Adicionar(new ObjetoPlacaViewModel());
            Campos.Adicionar(new ObjetoChassiViewModel());
            Campos.Adicionar(new ObjetoModeloViewModel());
            Campos.Adicionar(new ObjetoMarcaViewModel());
            Campos.Adicionar(new ObjetoRenavamViewModel());
            Campos.Adicionar(new ObjetoCorViewModel());
            Campos.Adicionar(new ObjetoAnoFabricacaoViewModel());
            Campos.Adicionar(new DefeitoViewModel());
            Campos.Adicionar(new DiagnosticoViewModel());
            Campos.Adicionar(new DataGarantiaViewModel());

            // Movement header fields, including print date and time. The four Objeto fields added
            // after them still end up in code order because of the sort below.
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
            Campos.Adicionar(new ObjetoCilindradaViewModel());
            Campos.Adicionar(new ObjetoPotenciaViewModel());
            Campos.Adicionar(new ObjetoMotorViewModel());
            Campos.Adicionar(new ObjetoSegmentoViewModel());

            // The final field order depends only on each field's Codigo, not on where it was added
            // above, so new object fields can be appended at any point.
            Campos.Ordenar(x => x.Codigo);
            Filtro = new MovimentacaoObjetoFiltroViewModel();

            // The sample record is positional and must match the DadoMovimentacaoObjeto
            // constructor order. A shifted string argument would still compile and put text under
            // the wrong field. The manufacture year takes DateTime.Now.Year, an int, while the
            // warranty and emission dates take the full DateTime.Now. All of these are read at
            // construction.
            DataExemplo.Adicionar(
                new DadoMovimentacaoObjeto("Nome da pessoa", "Telefone", "Endereço principal",
                "Número principal", "Bairro principal", "Cep principal", "Município principal", "Uf principal", "País principal",
                "Endereço entrega", "Número entrega", "Bairro entrega", "CEP entrega", "Município entrega", "Uf entrega", "País entrega",
                "Nome fantasia", "Responsável", "Documento CPF", "Documento CNPJ", "E-mail",
                1, "Observação",
                "Objeto descrição", "Objeto serial", "Objeto placa", "Objeto Chassi", "Objeto modelo", "Objeto marca",
                "Objeto renavam", "Objeto cor", DateTime.Now.Year, "Objeto defeito", "Objeto diagnóstico", DateTime.Now, 
                1, DateTime.Now, 1, "Movimentação chave acesso", "Movimentação técnico responsável", "Movimentação vendedor responsável",
                "Movimentação prioridade", 0, 0,
                "Objeto Cilindrada", "Objeto Potência", "Objeto Motor", "Objeto Segmento"));
        }

        public override void ExecutarPesquisa(string informacao)
        {
            // Keeps the temporary list items whose Nome contains the search text, with both sides
            // stripped of diacritics and lower-cased. For example, "JOSE" matches "José". When the
            // normalized search text is empty, every name matches. Any item that is not a
            // DadoMovimentacaoObjeto throws InvalidCastException at the cast.
            ListaPesquisa.Adicionar(
                _listaPesquisaTemporaria.Itens.Where(
                    x => ((DadoMovimentacaoObjeto)x).Nome.RemoveDiacritics().ToLower().Contains(informacao.RemoveDiacritics().ToLower())));
        }
    }
}
