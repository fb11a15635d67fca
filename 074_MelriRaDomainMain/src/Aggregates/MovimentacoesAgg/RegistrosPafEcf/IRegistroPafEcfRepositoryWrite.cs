/*
 * Write-side operations for PAF-ECF records and related data. They save single or batched records,
 * update R04, D and J records, generate D records from a Movimentacao and an E2 record for a
 * company reference and movement date, save, update and delete fueling records, and persist S
 * records from table-account items. The same contract also advances the record numbering and can
 * clear the store through DeleteAll or DropCollection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    public interface IRegistroPafEcfRepositoryWrite
    {
        void Salvar(RegistroPafEcf registroPafEcf);
        void Salvar(IEnumerable<RegistroPafEcf> registrosPafEcf);
        void AtualizarRegistroR04(RegistroPafEcf registroPafEcf);
        Task GerarRegistrosD(Movimentacao movimentacao);
        /// <summary>
        /// The quantity argument is an Int64 and defaults to 1 when the caller gives none.
        /// </summary>
        void AtualizarNumeroRegistroPafEcf(Int64 quantidadeRegistros = 1);
        void Salvar(RegistroAbastecimento abastecimento);
        void Atualizar(IEnumerable<RegistroAbastecimento> abastecimentos);
        void Excluir(IEnumerable<RegistroAbastecimento> abastecimentos);
        void Atualizar(RegistroD registroD);
        void Atualizar(RegistroJ registroJ);
        Task SalvarRegistrosS(IEnumerable<ItemMesaConta> itens);
        void GerarRegistroE2(ObjectId empresaRerefencia, DateTime dataMovimento);
        void DeleteAll();
        void DropCollection();
    }
}
