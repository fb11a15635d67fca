/*
 * Holds one group's classification codes, its PisCofins and Ipi tax components, its Regra list,
 * its DadosRT data and its product identifier lists, and builds lookup keys from them. An instance
 * starts from Criar and is filled by chaining Com methods. Each Com method writes its value onto
 * the current object and then returns a fresh copy made by Build, so state is passed forward from
 * object to object along the chain. The three ObterChave methods concatenate the keys of the
 * federal components, of the rules and of DadosRT.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class Grupo
    {
        public virtual int codigo
        {
            get;
            protected set;
        }
        public virtual string descricao
        {
            get;
            protected set;
        }
        public virtual string ncm
        {
            get;
            protected set;
        }
        public virtual string cest
        {
            get;
            protected set;
        }
        public virtual string lista
        {
            get;
            protected set;
        }
        public virtual string tipo
        {
            get;
            protected set;
        }
        public virtual string codAnp
        {
            get;
            protected set;
        }
        public virtual string passivelPMC
        {
            get;
            protected set;
        }
        public virtual decimal impostoImportacao
        {
            get;
            protected set;
        }
        public virtual PisCofins piscofins
        {
            get;
            protected set;
        }
        public virtual Ipi ipi
        {
            get;
            protected set;
        }
        public virtual IList<Regra> regras
        {
            get;
            protected set;
        }
        public virtual IList<string> prodEan
        {
            get;
            protected set;
        }
        public virtual IList<string> prodCodImendes
        {
            get;
            protected set;
        }
        public virtual IList<string> prodCodInterno
        {
            get;
            protected set;
        }
        public virtual string Mensagem
        {
            get;
            protected set;
        }
        public virtual DadosRT dadosRt
        {
            get;
            protected set;
        }
        /// <summary>
        /// Parameterless constructor used by Criar; every property starts at its default, so
        /// strings, lists and components are null and numbers are zero.
        /// </summary>
        private Grupo()
        {
        }
        /// <summary>
        /// prodCodImendes and prodCodInterno are not parameters here, so Build assigns them after
        /// calling this constructor.
        /// </summary>
        private Grupo(int codigo, string descricao, string ncm, string cest, string lista, string tipo, string codAnp, string passivelPMC, decimal impostoImportacao, PisCofins piscofins, Ipi ipi, IList<Regra> regras, IList<string> prodEan, string mensagem, DadosRT dadosRt)
        {
            this.codigo = codigo;
            this.descricao = descricao;
            this.ncm = ncm;
            this.cest = cest;
            this.lista = lista;
            this.tipo = tipo;
            this.codAnp = codAnp;
            this.passivelPMC = passivelPMC;
            this.impostoImportacao = impostoImportacao;
            this.piscofins = piscofins;
            this.ipi = ipi;
            this.regras = regras;
            this.prodEan = prodEan;
            this.Mensagem = mensagem;
            this.dadosRt = dadosRt;
        }

        public static Grupo Criar()
        {
            return new Grupo();
        }

        /// <summary>
        /// Every Com method follows this pattern: it mutates the receiver and returns a new copy.
        /// For example, with g1 = Criar(), then g2 = g1.ComCodigo(5), and then g3 =
        /// g2.ComDescricao("x"), g1.codigo is also 5 and g2.descricao is also "x", while
        /// g1.descricao stays null.
        /// </summary>
        public virtual Grupo ComCodigo(int codigo)
        {
            this.codigo = codigo;
            return Build();
        }

        public virtual Grupo ComDescricao(string descricao)
        {
            this.descricao = descricao;
            return Build();
        }

        public virtual Grupo ComNcm(string ncm)
        {
            this.ncm = ncm;
            return Build();
        }

        public virtual Grupo ComCest(string cest)
        {
            this.cest = cest;
            return Build();
        }

        public virtual Grupo ComLista(string lista)
        {
            this.lista = lista;
            return Build();
        }

        public virtual Grupo ComTipo(string tipo)
        {
            this.tipo = tipo;
            return Build();
        }

        public virtual Grupo ComCodAnp(string codAnp)
        {
            this.codAnp = codAnp;
            return Build();
        }

        public virtual Grupo ComPassivelPMC(string passivelPMC)
        {
            this.passivelPMC = passivelPMC;
            return Build();
        }

        public virtual Grupo ComImpostoImportacao(decimal impostoImportacao)
        {
            this.impostoImportacao = impostoImportacao;
            return Build();
        }

        public virtual Grupo ComPisCofins(PisCofins piscofins)
        {
            this.piscofins = piscofins;
            return Build();
        }

        public virtual Grupo ComIpi(Ipi ipi)
        {
            this.ipi = ipi;
            return Build();
        }

        public virtual Grupo ComRegras(IList<Regra> regras)
        {
            this.regras = regras;
            return Build();
        }

        public virtual Grupo ComProdEan(IList<string> prodEan)
        {
            this.prodEan = prodEan;
            return Build();
        }

        public virtual Grupo ComProdCodImendes(IList<string> prodCodImendes)
        {
            this.prodCodImendes = prodCodImendes;
            return Build();
        }

        public virtual Grupo ComProdCodInterno(IList<string> prodCodInterno)
        {
            this.prodCodInterno = prodCodInterno;
            return Build();
        }

        public virtual Grupo ComMensagem(string mensagem)
        {
            this.Mensagem = mensagem;
            return Build();
        }

        public virtual Grupo ComDadosRt(DadosRT dadosRt)
        {
            this.dadosRt = dadosRt;
            return Build();
        }

        /// <summary>
        /// Copies every property of the current instance into a new Grupo, and is the return value
        /// of each Com method.
        /// </summary>
        protected virtual Grupo Build()
        {
            // Lists and component objects are copied by reference. All copies in a chain therefore
            // share the same regras and product lists, and changing an item through one copy shows
            // in the others.
            var grupo = new Grupo(this.codigo, this.descricao, this.ncm, this.cest, this.lista, this.tipo, this.codAnp, this.passivelPMC, this.impostoImportacao, this.piscofins, this.ipi, this.regras, this.prodEan, this.Mensagem, this.dadosRt);
            // Set separately because the constructor does not accept these two lists; without
            // these lines the copy would lose them.
            grupo.prodCodImendes = this.prodCodImendes;
            grupo.prodCodInterno = this.prodCodInterno;
            return grupo;
        }

        public virtual string ObterChaveFederal()
        {
            // Both piscofins and ipi must be set before this call, or dereferencing them throws.
            // PIS/COFINS comes first, so keys "P1" and "I9" give "P1I9".
            return string.Format("{0}{1}", this.piscofins.ObterChave(), this.ipi.ObterChave());
        }

        public virtual string ObterChaveEstadual()
        {
            // A null or empty regras list gives an empty string. Otherwise the rule keys are
            // appended in list order, so rules with keys "A1" and "B2" give "A1B2". The null seed
            // is harmless because C# concatenation treats null as empty.
            string chave = this.regras != null && this.regras.Any() ?
                this.regras.Aggregate((string)null, (current, regra) => current + regra.ObterChave()) :
                string.Empty;

            // The single placeholder returns chave's text unchanged.
            return string.Format("{0}", chave);
        }

        public virtual string ObterChaveIbsCbsIs()
        {
            // Gives an empty key when dadosRt does not pass IsNotNull, so a group without DadosRT
            // still gets a key.
            string chave = this.dadosRt.IsNotNull() ? this.dadosRt.ObterChave() : string.Empty;
            return string.Format("{0}", chave);
        }
    }
}
