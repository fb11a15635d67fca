/*
 * Null-object form of PromocaoScanntechDto whose overridden getters return fixed defaults: empty
 * strings, TipoPromocao.Qualquer, new empty detail and author objects, DateTime.MinValue, zero and
 * false. Callers can therefore read it without hitting the base class's unset-value exceptions.
 * Only getters are overridden, so the inherited setters still store into the base fields, but
 * these getters ignore what was stored. IdPromocao is empty, which makes IsPromocaoApiScanntech
 * false and keeps PromocaoScanntechFormasPagamento from reading Detalhe. DataVigenciaInicialToText
 * and DataVigenciaFinalToText are not overridden and still throw until assigned.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Enum.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.Scanntech
{
    public class PromocaoScanntechDtoNull : PromocaoScanntechDto
    {
        #region Properties

        public override string IdPromocao
        {
            get
            {
                string empty = string.Empty;
                if (empty == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDtoNull::IdPromocao()"));
                return empty;
            }
        }

        public override string Titulo
        {
            get
            {
                string empty = string.Empty;
                if (empty == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDtoNull::Titulo()"));
                return empty;
            }
        }

        public override string Descricao
        {
            get
            {
                string empty = string.Empty;
                if (empty == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDtoNull::Descricao()"));
                return empty;
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.Scanntech.TipoPromocao Tipo
        {
            get { return TipoPromocao.Qualquer; }
        }

        /// <summary>
        /// A new DetalheDto is built on every read, so changes made to the returned object are lost
        /// on the next access; Autor below behaves the same way.
        /// </summary>
        public override DetalheDto Detalhe
        {
            get
            {
                DetalheDto detalheDto;
                detalheDto = new DetalheDto() ?? throw new System.InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.Scanntech.DetalheDto MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDtoNull::Detalhe()"));
                return detalheDto;
            }
        }

        public override AutorDto Autor
        {
            get
            {
                AutorDto autorDto;
                autorDto = new AutorDto() ?? throw new System.InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.Scanntech.AutorDto MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDtoNull::Autor()"));
                return autorDto;
            }
        }

        /// <summary>
        /// Both validity dates report DateTime.MinValue regardless of any assigned value.
        /// </summary>
        public override DateTime DataVigenciaInicial
        {
            get { return DateTime.MinValue; }
        }

        public override DateTime DataVigenciaFinal
        {
            get { return DateTime.MinValue; }
        }

        public override int Limite
        {
            get { return 0; }
        }

        /// <summary>
        /// Both flags are fixed at false, so their text views always read "Não".
        /// </summary>
        public override bool SomentePessoaCadastrada
        {
            get { return false; }
        }

        public override bool AtivadaSomenteNaLeituraDeTicket
        {
            get { return false; }
        }

        #endregion
    }
}
