/*
 * Holds a digital wallet option for a sale: its fee list, the legal-entity owner, a description,
 * an OperacaoRedePos and an authorization code. Instances start empty from Criar. Each Com method
 * except ComCodigoAutorizacao writes its value onto the current object and returns a new copy
 * through Build. The selected fee is set separately and is not carried into those copies.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class CarteiraDigitalLocal
    {
        private CarteiraDigitalLocal()
        {
        }

        private CarteiraDigitalLocal(IEnumerable<Taxa> taxas, Juridica pessoa, string descricao,
            OperacaoRedePos operacaoRedePos, string codigoAutorizacao)
        {
            Taxas = taxas;
            Pessoa = pessoa;
            Descricao = descricao;
            OperacaoRedePos = operacaoRedePos;
            CodigoAutorizacao = codigoAutorizacao;
        }

        public IEnumerable<Taxa> Taxas { get; protected set; }
        public Juridica Pessoa { get; protected set; }
        public string Descricao { get; protected set; }
        public Taxa Taxa { get; protected set; }
        public OperacaoRedePos OperacaoRedePos { get; protected set; }
        public string CodigoAutorizacao { get; protected set; }

        public string CodigoAutorizacaoTransacao => CodigoAutorizacao;


        /// <summary>
        /// Copies every field except Taxa, so a wallet rebuilt after SetarTaxaSelecionada has no
        /// selected fee. The Taxas sequence is shared by reference, not copied.
        /// </summary>
        public CarteiraDigitalLocal Build()
        {
            return new CarteiraDigitalLocal(Taxas, Pessoa, Descricao, OperacaoRedePos, CodigoAutorizacao);
        }

        public static CarteiraDigitalLocal Criar()
        {
            return new CarteiraDigitalLocal();
        }


        public CarteiraDigitalLocal ComTaxa(IEnumerable<Taxa> taxas)
        {
            Taxas = taxas;
            return Build();
        }

        public CarteiraDigitalLocal ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public CarteiraDigitalLocal ComPessoa(Juridica pessoa)
        {
            Pessoa = pessoa;
            return Build();
        }

        public CarteiraDigitalLocal ComOperacaoRedePos(OperacaoRedePos operacaoRedePos)
        {
            OperacaoRedePos = operacaoRedePos;
            return Build();
        }

        /// <summary>
        /// Unlike the other Com methods, this one changes and returns the same instance, so every
        /// existing reference to it sees the new code.
        /// </summary>
        public CarteiraDigitalLocal ComCodigoAutorizacao(string codigoAutorizacao)
        {
            CodigoAutorizacao = codigoAutorizacao;
            return this;
        }

        /// <summary>
        /// A null view model clears the selection.
        /// </summary>
        public void SetarTaxaSelecionada(TaxaViewModel taxaSelecionada)
        {
            Taxa = taxaSelecionada?.Taxa;
        }

        public override string ToString()
        {
            // Throws if Pessoa was never set.
            return string.Format("{0} - {1}", Pessoa.Nome, Descricao);
        }
    }
}
