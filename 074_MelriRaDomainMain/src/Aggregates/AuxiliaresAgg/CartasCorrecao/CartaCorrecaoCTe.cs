/*
 * Models a correction letter for a CTe, holding a non-empty set of field corrections plus the
 * referenced CTe id, its access key and a flag, with the shared audit data handled by the base
 * class. The constructor and Atualizar both run the same validation before storing corrections,
 * and both finish by calling AtualizarPesquisas. CorrecaoCTe instances are assembled by chaining
 * its Com methods after Criar.
 */
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao
{
    public class CartaCorrecaoCTe : CartaCorrecaoBase
    {
        public CartaCorrecaoCTe(string cpfCnpjEmitente, int codigoIbgeUfEmitente, IEnumerable<CorrecaoCTe> correcoes, int sequencia, ObjectId cteReferencia, string chaveAcessoCte,
            bool isCteOs, string usuario, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(cpfCnpjEmitente, codigoIbgeUfEmitente, sequencia, usuario, ativo, versao, id)
        {
            // Validation runs before any property is assigned, so input that fails the assertion
            // is rejected before the corrections are stored.
            Validar(correcoes, usuario);
            this.Correcoes = correcoes;
            this.CTeReferencia = cteReferencia;
            this.ChaveAcessoCTe = chaveAcessoCte;
            this.IsCteOs = isCteOs;
            AtualizarPesquisas();
        }

        public CartaCorrecaoCTe()
        {
        }

        public virtual bool IsCteOs { get; protected set; }

        public virtual string ChaveAcessoCTe { get; protected set; }

        public virtual ObjectId CTeReferencia { get; protected set; }

        public virtual IEnumerable<CorrecaoCTe> Correcoes { get; protected set; }

        public virtual void Atualizar(IEnumerable<CorrecaoCTe> correcoes, string nomeUsuario, bool ativo)
        {
            // The order is validate, base update, swap corrections, add history, refresh search
            // data, so rejected input reaches none of the later steps.
            this.Validar(correcoes, nomeUsuario);
            this.Atualizar(nomeUsuario, ativo);
            this.Correcoes = correcoes;
            // Each edit appends a history entry in the Aguardando state with the local
            // DateTime.Now; earlier entries are kept.
            this.Historicos.Add(HistoricoCartaCorrecao.Criar(nomeUsuario, SituacaoCartaCorrecao.Aguardando, "Alteração", DateTime.Now));
            AtualizarPesquisas();
        }

        private void Validar(IEnumerable<CorrecaoCTe> correcoes, string usuario)
        {
            // A null collection is turned into an empty list first, so null and empty both fail
            // the same check.
            AssertionConcern.AssertArgumentTrue(correcoes.ToListEmptyWhenNull().Any(),
                string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido, "Correcoes", GetType().Name));

            Validar(usuario);
        }
    }

    public class CorrecaoCTe
    {
        public virtual string GrupoAlterado { get; protected set; }

        public virtual string CampoAlterado { get; protected set; }

        public virtual string ValorAlterado { get; protected set; }

        public virtual int NroItemAlterado { get; protected set; }

        private CorrecaoCTe() { }

        private CorrecaoCTe(string grupoAlterado, string campoAlterado, string valorAlterado, int nroItemAlterado)
        {
            GrupoAlterado = grupoAlterado;
            CampoAlterado = campoAlterado;
            ValorAlterado = valorAlterado;
            NroItemAlterado = nroItemAlterado;
        }

        public static CorrecaoCTe Criar()
        {
            return new CorrecaoCTe();
        }

        private CorrecaoCTe Novo()
        {
            return new CorrecaoCTe(GrupoAlterado, CampoAlterado, ValorAlterado, NroItemAlterado);
        }

        /// <summary>
        /// Each Com method writes the value on the current instance and then returns a new copy of
        /// all four values, so the receiver keeps the change too; for example,
        /// Criar().ComGrupoAlterado("g").ComCampoAlterado("c") ends with a copy holding both "g"
        /// and "c".
        /// </summary>
        public virtual CorrecaoCTe ComGrupoAlterado(string grupo)
        {
            GrupoAlterado = grupo;
            return Novo();
        }

        public virtual CorrecaoCTe ComCampoAlterado(string campo)
        {
            CampoAlterado = campo;
            return Novo();
        }

        public virtual CorrecaoCTe ComValorAlterado(string valor)
        {
            ValorAlterado = valor;
            return Novo();
        }

        public virtual CorrecaoCTe ComNumeroItemAlterador(int numero)
        {
            NroItemAlterado = numero;
            return Novo();
        }
    }
}
