/*
 * Fluent builder for NCM and NBS records. Setar calls store tax-code data, rates and metadata, and
 * Criar uses the tipo string to decide which of the two concrete NCMNBS types to build. The
 * setters do no checking apart from padding the code, and the stored state persists across Criar
 * calls.
 */
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Model.NcmNbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS
{
    public class NCMNBSFactory
    {
        private string _tipo;
        private string _codigo;
        private string _descricao;
        private string _fonte;
        private string _chave;
        private int _excecaoFiscal;
        private decimal _aliquotaNacional;
        private decimal _aliquotaEstadual;
        private decimal _aliquotaMunicipal;
        /// <summary>
        /// Any rate that is never set stays at the decimal default of 0 when passed to the
        /// constructors.
        /// </summary>
        private decimal _aliquotaImportacao;

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public virtual NCMNBSFactory SetarTipo(string tipo)
        {
            _tipo = tipo;
            return this;
        }

        public virtual NCMNBSFactory SetarCodigo(string codigo)
        {
            // Codes shorter than 8 characters go to PreencherComCaractereEsquerda with width 8 and
            // '0'. Codes of 8 or more characters stay as given. A null codigo throws
            // NullReferenceException when Length is read.
            _codigo = codigo.Length < 8 ? codigo.PreencherComCaractereEsquerda(8, '0') : codigo;
            return this;
        }

        public virtual NCMNBSFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual NCMNBSFactory SetarFonte(string fonte)
        {
            _fonte = fonte;
            return this;
        }

        public virtual NCMNBSFactory SetarChave(string chave)
        {
            _chave = chave;
            return this;
        }

        public virtual NCMNBSFactory SetarAliquotaNacional(decimal aliquotaNacional)
        {
            _aliquotaNacional = aliquotaNacional;
            return this;
        }

        public virtual NCMNBSFactory SetarAliquotaImportacao(decimal aliquotaImportacao)
        {
            _aliquotaImportacao = aliquotaImportacao;
            return this;
        }

        public virtual NCMNBSFactory SetarAliquotaEstadual(decimal aliquotaEstadual)
        {
            _aliquotaEstadual = aliquotaEstadual;
            return this;
        }

        public virtual NCMNBSFactory SetarAliquotaMunicipal(decimal aliquotaMunicipal)
        {
            _aliquotaMunicipal = aliquotaMunicipal;
            return this;
        }

        public virtual NCMNBSFactory SetarExcecaoFiscal(int excecaoFiscal)
        {
            _excecaoFiscal = excecaoFiscal;
            return this;
        }

        public virtual NCMNBS Criar()
        {
            // Only the exact string "0" selects NCM. Null, empty or any other value falls through
            // to NBS.
            if (_tipo == "0")
            {
                // NCM receives excecaoFiscal and aliquotaEstadual but not aliquotaMunicipal.
                return new NCM(_codigo, _descricao, _aliquotaNacional, _aliquotaImportacao, _fonte, _chave, _excecaoFiscal, _aliquotaEstadual);
            }

            // NBS receives aliquotaMunicipal instead, so values set through SetarAliquotaEstadual
            // or SetarExcecaoFiscal are dropped here.
            return new NBS(_codigo, _descricao, _aliquotaNacional, _aliquotaImportacao, _fonte, _chave, _aliquotaMunicipal);
        }
    }
}
