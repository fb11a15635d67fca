/*
 * Holds a work's description, Cno and Art values each paired with a not-applicable flag, an
 * EnderecoHistorico address and a start date, and assembles them fluently. Criar gives an empty
 * instance, each Com method sets one value on that same instance and returns it for chaining, and
 * Build passes the current values to the protected constructor to produce a new instance. The
 * class thus serves as both builder and result.
 */
using System;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class DadosObra
    {
        protected DadosObra(string descricaoObra, string cno, bool cnoNaoSeAplica,
            string art, bool artNaoSeAplica, EnderecoHistorico endereco, DateTime dataInicio)
        {
            DescricaoObra = descricaoObra;
            Cno = cno;
            CnoNaoSeAplica = cnoNaoSeAplica;
            Art = art;
            ArtNaoSeAplica = artNaoSeAplica;
            Endereco = endereco;
            DataInicio = dataInicio;
        }

        public virtual string DescricaoObra { get; protected set; }
        public virtual string Cno { get; protected set; }
        public virtual bool CnoNaoSeAplica { get; protected set; }
        public virtual string Art { get; protected set; }
        public virtual bool ArtNaoSeAplica { get; protected set; }
        public virtual EnderecoHistorico Endereco { get; protected set; }
        public virtual DateTime DataInicio { get; protected set; }

        private DadosObra()
        {
        }

        /// <summary>
        /// Values that no Com call sets keep their defaults through Build, for example false for
        /// both flags, null for the strings and DateTime.MinValue for DataInicio.
        /// </summary>
        public static DadosObra Criar()
        {
            return new DadosObra();
        }

        public virtual DadosObra ComDescricaoObra(string descricaoObra)
        {
            DescricaoObra = descricaoObra;
            return this;
        }

        public virtual DadosObra ComCno(string cno)
        {
            Cno = cno;
            return this;
        }

        /// <summary>
        /// Neither this flag nor ArtNaoSeAplica clears its paired value: with Cno set to "x" and
        /// this flag true, Build passes both on unchanged.
        /// </summary>
        public virtual DadosObra ComCnoNaoSeAplica(bool cnoNaoSeAplica)
        {
            CnoNaoSeAplica = cnoNaoSeAplica;
            return this;
        }

        public virtual DadosObra ComArt(string art)
        {
            Art = art;
            return this;
        }

        public virtual DadosObra ComArtNaoSeAplica(bool artNaoSeAplica)
        {
            ArtNaoSeAplica = artNaoSeAplica;
            return this;
        }

        public virtual DadosObra ComEndereco(EnderecoHistorico endereco)
        {
            Endereco = endereco;
            return this;
        }

        public virtual DadosObra ComDataInicio(DateTime dataInicio)
        {
            DataInicio = dataInicio;
            return this;
        }

        /// <summary>
        /// Nothing is validated here, so an unset Endereco or a default DataInicio is built as it
        /// stands.
        /// </summary>
        public virtual DadosObra Build()
        {
            return new DadosObra(DescricaoObra, Cno, CnoNaoSeAplica, Art, ArtNaoSeAplica, Endereco, DataInicio);
        }
    }
}
