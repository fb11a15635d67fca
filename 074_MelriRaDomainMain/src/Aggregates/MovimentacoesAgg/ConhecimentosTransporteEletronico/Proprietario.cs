/*
 * Holds the owner data of a vehicle on an electronic transport document and lets callers fill it
 * in by chaining setter-style calls. Each Com method writes one property on the instance it is
 * called on, then calls Build, which returns a new copy of all eight properties. A chain such as
 * Criar().ComNome(n).ComUf(u) therefore mutates and discards each intermediate object and ends
 * with a fresh instance.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using System.Linq.Expressions;
using Veiculos = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class Proprietario
    {
        public virtual string CpfCnpj { get; protected set; }
        public virtual string TermoAutorizacaoFretamento { get; protected set; }
        public virtual string NumeroRegistroEstadual { get; protected set; }
        public virtual string Nome { get; protected set; }
        public virtual string Ie { get; protected set; }
        public virtual string Uf { get; protected set; }
        public virtual TipoProprietarioVeiculoCte Tipo { get; protected set; }
        public virtual Veiculos.Veiculo Veiculo { get; protected set; }

        public Proprietario() { }

        /// <summary>
        /// Assigns every argument as given, with no checks, so null or empty values are kept.
        /// Veiculo is stored by reference, so copies made through Build point to the same Veiculo
        /// object.
        /// </summary>
        public Proprietario(string cpfCnpj, string termoAutorizacaoFretamento, string numeroRegistroEstadual, string nome, string ie, string uf,
            TipoProprietarioVeiculoCte tipo, Veiculos.Veiculo veiculo) {
            CpfCnpj = cpfCnpj;
            NumeroRegistroEstadual = numeroRegistroEstadual;
            Nome = nome;
            Ie = ie;
            Uf = uf;
            Tipo = tipo;
            TermoAutorizacaoFretamento = termoAutorizacaoFretamento;
            Veiculo = veiculo;
        }

        public static Proprietario Criar() {
            return new Proprietario();
        }

        /// <summary>
        /// Also changes this instance: after p2 = p1.ComCpfCnpj(x), both p1 and p2 hold x, but they
        /// are separate objects.
        /// </summary>
        public virtual Proprietario ComCpfCnpj(string cpfCnpj) {
            CpfCnpj = cpfCnpj;
            return Build();
        }

        public virtual Proprietario ComTermoAutorizacaoFretamento(string termoAutorizacaoFretamento) {
            TermoAutorizacaoFretamento = termoAutorizacaoFretamento;
            return Build();
        }

        public virtual Proprietario ComNumeroRegistroEstadual(string numeroRegistroEstadual) {
            NumeroRegistroEstadual = numeroRegistroEstadual;
            return Build();
        }

        public virtual Proprietario ComNome(string nome) {
            Nome = nome;
            return Build();
        }

        public virtual Proprietario ComIe(string ie) {
            Ie = ie;
            return Build();
        }

        public virtual Proprietario ComUf(string uf) {
            Uf = uf;
            return Build();
        }

        public virtual Proprietario ComTipo(TipoProprietarioVeiculoCte tipo) {
            Tipo = tipo;
            return Build();
        }

        public virtual Proprietario ComVeiculo(Veiculos.Veiculo veiculo) {
            Veiculo = veiculo;
            return Build();
        }

        /// <summary>
        /// Later changes to the strings or Tipo on either object do not reach the other.
        /// </summary>
        public virtual Proprietario Build() {
            return new Proprietario(CpfCnpj, TermoAutorizacaoFretamento, NumeroRegistroEstadual, Nome, Ie, Uf, Tipo, Veiculo);
        }
    }
}
