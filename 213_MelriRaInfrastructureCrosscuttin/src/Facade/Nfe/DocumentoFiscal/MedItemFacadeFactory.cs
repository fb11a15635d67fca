/*
 * Gathers the five values of a medicine batch through fluent setters and passes them to a new
 * MedItemFacade from Criar. Only the batch number passes through HelperString.LimparEspacos, while
 * quantity, dates and price are kept as given. Values never set reach the facade as their
 * defaults: null, zero or DateTime.MinValue.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class MedItemFacadeFactory
    {
        private decimal _precoTabeladoOuMaximo;
        private DateTime _dataValidade;
        private DateTime _dataFabricacao;
        private decimal _quantidade;
        private string _numero;

        public MedItemFacadeFactory SetarNumero(string numero)
        {
            _numero = HelperString.LimparEspacos(numero);
            return this;
        }

        public MedItemFacadeFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }

        public MedItemFacadeFactory SetarDataFabricacao(DateTime dataFabricacao)
        {
            _dataFabricacao = dataFabricacao;
            return this;
        }

        public MedItemFacadeFactory SetarDataValidade(DateTime dataValidade)
        {
            _dataValidade = dataValidade;
            return this;
        }

        public MedItemFacadeFactory SetarPrecoTabeladoOuMaximo(decimal precoTabeladoOuMaximo)
        {
            _precoTabeladoOuMaximo = precoTabeladoOuMaximo;
            return this;
        }

        public IMedItemFacade Criar()
        {
            // Argument order must match the MedItemFacade constructor: number, quantity,
            // manufacture date, expiry date, price.
            return new MedItemFacade(_numero, _quantidade, _dataFabricacao, _dataValidade, _precoTabeladoOuMaximo);
        }
    }
}
