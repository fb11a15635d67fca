using System.Collections.Generic;
using System.Windows.Forms;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// Interface responsavel pelo servico da pesquisa no registro de venda para o modo de funcionamento Venda Assistida.
    /// </summary>
    public interface IRegistroVendaService : IEmissorService
    {
        /// <summary>
        /// Método responsavél por pesquisar um registro de venda a partir de uma informacao.
        /// </summary>
        /// <param name="informacao">Informacao no qual será realizada a pesquisa.</param>
        /// <returns>Documentos fiscais de acordo com a informacao.</returns>
        IEnumerable<DocumentoFiscalEletronicoLocal> PesquisarRegistroVenda(string informacao);

        /// <summary>
        /// Método responsavel por realizar a pesquisa do registro de venda a partir de uma quantidade de registros.
        /// </summary>
        /// <param name="quantidadeRegistros">Quantidade de registros.</param>
        /// <returns>Documentos fiscais de acordo com a quantidade de registros.</returns>
        IEnumerable<DocumentoFiscalEletronicoLocal> PesquisarRegistroVendaQuantidadeRegistros(int quantidadeRegistros);

        /// <summary>
        /// Método responsavel por cancelar um registro de venda de acordo com o número.
        /// </summary>
        /// <param name="numero">Número da movimentação, ou número do pré-documento fiscal</param>
        void Cancelar(long numero);

        /// <summary>
        /// Método responsavel por imprimir um registro de venda de acordo com o número.
        /// </summary>
        /// <param name="numero">Número da movimentação, ou número do pré-documento fiscal</param>
        void Imprimir(long numero);
    }
}
