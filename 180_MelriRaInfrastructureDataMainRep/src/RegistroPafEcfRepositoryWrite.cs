/*
 * Persists PAF-ECF fiscal records to MongoDB and keeps a shared record counter in step with every
 * insert. Most write paths first call IsPaf for the company and do nothing when it returns false.
 * New records go through Add, which increments the single NumeroRegistroPafEcf counter document
 * and rehashes it. Existing records are replaced only while their ChavePafValida flag holds. Also
 * in the class: restaurant table/account records (S2 headers with S3 items), auxiliary document
 * records (D2/D3/D4) rebuilt from a Movimentacao, and fuel-supply records stored with history.
 */
using System;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Ecf = MelriRa.Infrastructure.Crosscutting.Model.Ecf;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Crosscutting.DFe;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class RegistroPafEcfRepositoryWrite : RepositoryBaseWrite<RegistroPafEcf>, IRegistroPafEcfRepositoryWrite
    {
        /// <summary>
        /// True when the company has at least one ECF at its point of sale, or is in the state "SC"
        /// with a non-empty NFC-e CSC code. The Emitente must exist. The server configuration is
        /// only dereferenced when the state is "SC", because &amp;&amp; short-circuits.
        /// </summary>
        private bool IsPaf(ObjectId empresaReferencia)
        {
            var empresa = GetCollection<Emitente>().FindSync(Builders<Emitente>.Filter.Eq(x => x.Id, empresaReferencia)).FirstOrDefault();
            var configuracaoServidor = GetCollection<ConfiguracaoServidor>().FindSync(Builders<ConfiguracaoServidor>.Filter.Eq(x => x.EmpresaReferencia, empresa.Id)).FirstOrDefault();

            var possuiEcf = empresa.PontoDeVenda.Ecfs.Any();
            var somenteNFCe = empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.Equals("SC") && !string.IsNullOrEmpty(configuracaoServidor.NFe.CSCCodigoSegurancaContribuinteNFCe.Valor);

            return (possuiEcf || somenteNFCe);
        }

        /// <summary>
        /// Updates an existing record or inserts a new one. Whether the record already exists is
        /// decided by its Id.
        /// </summary>
        public void Salvar(RegistroPafEcf registroPafEcf)
        {
            if (!IsPaf(registroPafEcf.EmpresaReferencia))
                return;

            // Null when no stored record has this Id. Each Atualizar<T> call below is then a
            // no-op.
            var registroPafEcfBase = Collection.Find(x => x.Id == registroPafEcf.Id).FirstOrDefault();
            // Only one of these three calls can match, since each compares Tipo to a different
            // type name.
            Atualizar<RegistroR01>(registroPafEcfBase, registroPafEcf);
            Atualizar<RegistroR02>(registroPafEcfBase, registroPafEcf);
            Atualizar<RegistroR03>(registroPafEcfBase, registroPafEcf);

            // A stored record that is not an R01–R03, or whose key is no longer valid, is left
            // untouched and nothing is inserted.
            if (registroPafEcfBase.IsNotNull())
                return;

            // Runs before the insert, so an R06 gets its E3 (and the E2 step) before the R06
            // itself is added.
            SalvarE3(registroPafEcf);
            Add(registroPafEcf);
        }

        /// <summary>
        /// Re-checks IsPaf because it is also called directly. Only a successful insert advances
        /// the counter, by one.
        /// </summary>
        public override void Add(RegistroPafEcf registroPafEcf)
        {
            if (!IsPaf(registroPafEcf.EmpresaReferencia))
                return;

            base.Add(registroPafEcf);
            AtualizarNumeroRegistroPafEcf();
        }

        /// <summary>
        /// Has no IsPaf check. It advances the counter by the number of entities, e.g. three
        /// records move Numero from 10 to 13.
        /// </summary>
        public override void Add(IEnumerable<RegistroPafEcf> entities)
        {
            base.Add(entities);
            AtualizarNumeroRegistroPafEcf(entities.Count());
        }

        /// <summary>
        /// Tipo holds the record type's class name. For example, a record with Tipo "RegistroR02"
        /// is only handled by Atualizar&lt;RegistroR02&gt;.
        /// </summary>
        private void Atualizar<T>(RegistroPafEcf registroPafEcfBase, RegistroPafEcf registroPafEcf)
        {
            if (registroPafEcf.Tipo != typeof(T).Name || registroPafEcfBase.IsNull())
                return;

            // Replaces the whole stored document with the incoming one, but only while the stored
            // version's ChavePafValida is true.
            if (registroPafEcfBase.ChavePafValida)
                Collection.ReplaceOne(x => x.Id == registroPafEcf.Id, registroPafEcf);
        }

        /// <summary>
        /// Creates at most one E3 stock record per company per R06 final emission date-time.
        /// Non-R06 records leave through the "as" cast yielding null.
        /// </summary>
        private void SalvarE3(RegistroPafEcf registroPafEcf)
        {
            var registroR06 = registroPafEcf.Registro as RegistroR06;

            if (registroR06.IsNull())
                return;

            // Looks for an E3 of the same company whose stock date-time equals the R06's final
            // emission date-time.
            var e3Salvo = Collection.Find(
                RegistroPafEcfSpecifications.PorTipoRegistro<RegistroE3>(
                    RegistroPafEcfSpecifications.PorDataHoraEstoque(
                        EntityBaseEmpresaSpecification<RegistroPafEcf>.PorEmpresa(registroPafEcf.EmpresaReferencia),
                        registroR06.DataHoraFinalDeEmissao))
                .SatisfiedBy()
            ).FirstOrDefault();

            if (e3Salvo.IsNotNull())
                return;

            // The E3 copies the ECF identification (fabrication number, additional MF, brand,
            // model) from the R06. It goes through Add, so it is counted.
            Add(new RegistroPafEcf(new RegistroE3(registroR06.DataHoraFinalDeEmissao, registroR06.NumeroDeFabricacao, registroR06.MfAdicional, registroR06.Marca, registroR06.ModeloDoEcf),
            registroR06.DataHoraFinalDeEmissao, registroPafEcf.EmpresaReferencia));

            // Only reached when a new E3 was just added.
            GerarRegistroE2(registroPafEcf);
        }

        private void GerarRegistroE2(RegistroPafEcf registroPafEcf)
        {
            GerarRegistroE2(registroPafEcf.EmpresaReferencia, registroPafEcf.Registro.To<RegistroR06>().DataHoraFinalDeEmissao);
        }

        /// <summary>
        /// Processes records one at a time, so each one is gated, updated or inserted
        /// independently.
        /// </summary>
        public void Salvar(IEnumerable<RegistroPafEcf> registrosPafEcf)
        {
            foreach (var registroPafEcf in registrosPafEcf)
                Salvar(registroPafEcf);
        }

        /// <summary>
        /// The counter collection is treated as holding a single document. The empty filter targets
        /// it, and the upsert creates it on first use with Numero equal to the increment.
        /// </summary>
        public void AtualizarNumeroRegistroPafEcf(long quantidadeRegistros = 1)
        {
            var collection = GetCollection<NumeroRegistroPafEcf>();
            var filter = Builders<NumeroRegistroPafEcf>.Filter.Empty; ;
            var update = Builders<NumeroRegistroPafEcf>.Update.Inc(x => x.Numero, quantidadeRegistros);

            var optionsFindAndUpdate = new FindOneAndUpdateOptions<NumeroRegistroPafEcf>
            {
                IsUpsert = true,
                ReturnDocument = ReturnDocument.After
            };

            // ReturnDocument.After makes the result already contain the incremented Numero, so the
            // hash below covers the new value.
            var resultado = collection.FindOneAndUpdate(filter, update, optionsFindAndUpdate);

            // Stores the hash of the updated document back into it as a second update on the same
            // single document.
            GetCollection<NumeroRegistroPafEcf>().UpdateOne(
                Builders<NumeroRegistroPafEcf>.Filter.Empty,
                Builders<NumeroRegistroPafEcf>.Update.Set(x => x.Hash, resultado.CalcularHash()));
        }

        /// <summary>
        /// Passing null as the previous state records this as the first history entry. This path
        /// has no IsPaf check but still advances the counter.
        /// </summary>
        public void Salvar(RegistroAbastecimento abastecimento)
        {
            GetCollection<RegistroAbastecimento>().InsertOne(abastecimento.RegistrarHistorico(null));
            AtualizarNumeroRegistroPafEcf();
        }

        public void Atualizar(IEnumerable<RegistroAbastecimento> abastecimentos)
        {
            foreach (var abastecimento in abastecimentos)
            {
                // The currently stored version is fetched so RegistrarHistorico can compare it
                // with the new one before the replacement.
                var abastecimentoBase = GetCollection<RegistroAbastecimento>().Find(x => x.Id == abastecimento.Id).FirstOrDefault();
                GetCollection<RegistroAbastecimento>().ReplaceOne(x => x.Id == abastecimento.Id, abastecimento.RegistrarHistorico(abastecimentoBase));
            }
        }

        /// <summary>
        /// Removes every stored fuel-supply record whose Id matches each given entry.
        /// </summary>
        public void Excluir(IEnumerable<RegistroAbastecimento> abastecimentos)
        {
            foreach (var abastecimento in abastecimentos)
                GetCollection<RegistroAbastecimento>().DeleteManyAsync(Builders<RegistroAbastecimento>.Filter.Where(x => x.Id.Equals(abastecimento.Id)));
        }

        /// <summary>
        /// The D record is stored in the RegistroPafEcf collection through the cast, replacing the
        /// document with the same Id.
        /// </summary>
        public void Atualizar(RegistroD registroD)
        {
            if (registroD.IsNull() || !IsPaf(registroD.EmpresaReferencia))
                return;

            GetCollection<RegistroPafEcf>().ReplaceOne(x => x.Id == registroD.Id, (RegistroPafEcf)registroD);
        }

        public void Atualizar(RegistroJ registroJ)
        {
            if (registroJ.IsNull() || !IsPaf(registroJ.EmpresaReferencia))
                return;

            GetCollection<RegistroPafEcf>().ReplaceOne(x => x.Id == registroJ.Id, (RegistroPafEcf)registroJ);
        }

        /// <summary>
        /// Expects at least one item. Company and table/account number come from the first item, so
        /// all items are taken to belong to the same table.
        /// </summary>
        public async Task SalvarRegistrosS(IEnumerable<ItemMesaConta> itens)
        {
            var listaItens = itens.ToListEmptyWhenNull();
            var empresa = listaItens.First().EmpresaReferencia;
            var mesaConta = listaItens.First().NumeroMesaConta;

            if (!IsPaf(empresa))
                return;

            // Matches stored S3 wrappers already linked to any of these items. The cast only lets
            // the driver resolve the field path.
            var specItens = Builders<RegistroPafEcf>.Filter.In(x => ((RegistroItemMesaConta)x).ItemMesaContaReferencia, listaItens.Select(x => x.Id));
            // Also matches the closed S2 header of the same company and table number, so the
            // header and its items come back in one query.
            var specRegistroMesaContaFechada = RegistroPafEcfSpecifications.PorSituacaoMesaContaCliente(
                RegistroPafEcfSpecifications.PorNumeroMesaContaCliente(
                    RegistroPafEcfSpecifications.PorTipoRegistro<RegistroS2>(EntityBaseEmpresaSpecification<RegistroPafEcf>.PorEmpresa(empresa.ToString())),
                    mesaConta),
                SituacaoMesaConta.Fechada)
            .SatisfiedBy();

            var registrosBase = Collection.Find(Builders<RegistroPafEcf>.Filter.Or(specItens, specRegistroMesaContaFechada)).ToList();
            // The header, if any, supplies fabrication number, COO and opening time to the records
            // built next. Without one, the defaults are null, 0 and now.
            var registroBaseS2 = registrosBase.OfType<RegistroMesaConta>().ToListEmptyWhenNull().FirstOrDefault();

            var registroS2Base = registroBaseS2?.Registro.To<RegistroS2>();
            var registrosSNovos = this.CriarRegistroS(listaItens, registroS2Base?.NumeroDeFabricacaoDoEcfQueEmitiuAConferencia, registroS2Base?.COOConferenciaDeMesa ?? 0, registroS2Base?.DataHoraDeAbertura ?? DateTime.Now).ToListEmptyWhenNull();

            // With nothing stored, all new records are inserted in bulk and the counter advances
            // by their count.
            if (!registrosBase.Any())
            {
                await AddAsync(registrosSNovos);
                AtualizarNumeroRegistroPafEcf(registrosSNovos.Count);
            }
            else
            {
                foreach (var registroSNovo in registrosSNovos)
                {
                    // RegistroS.Atualizar returns the stored counterpart (null when there is
                    // none). That counterpart is then saved instead of the new instance.
                    var registroSBase = registroSNovo.To<RegistroS>().Atualizar(registrosBase.OfType<RegistroS>());

                    if (registroSBase.IsNull())
                        Add(registroSNovo);
                    else
                        await UpdateAsync(registroSBase);
                }
            }

            // Runs last, so origin tables see their items after they were moved to this table.
            await ProcessarMesaContaOrigem(listaItens);
        }

        /// <summary>
        /// Refreshes the closed S2 header of every table the items came from. NumeroMesaContaOrigem
        /// of zero or less means the item was not transferred.
        /// </summary>
        private async Task ProcessarMesaContaOrigem(IEnumerable<ItemMesaConta> itens)
        {
            var listaItens = itens.ToListEmptyWhenNull();
            var empresa = listaItens.First().EmpresaReferencia;
            var mesasOrigem = listaItens.Where(x => x.NumeroMesaContaOrigem > 0).Select(x => x.NumeroMesaContaOrigem).Distinct();

            foreach (var mesaOrigem in mesasOrigem)
            {
                var specRegistroS3 = RegistroPafEcfSpecifications.PorSituacaoMesaContaCliente(
                    RegistroPafEcfSpecifications.PorNumeroMesaContaCliente(
                        RegistroPafEcfSpecifications.PorTipoRegistro<RegistroS3>(EntityBaseEmpresaSpecification<RegistroPafEcf>.PorEmpresa(empresa.ToString())),
                        mesaOrigem),
                    SituacaoMesaConta.Fechada)
                .SatisfiedBy();

                // Counts the closed S3 items still left on the origin table.
                var countRegistrosS3 = Collection.Count(specRegistroS3);

                var specRegistroS2 = RegistroPafEcfSpecifications.PorSituacaoMesaContaCliente(
                    RegistroPafEcfSpecifications.PorNumeroMesaContaCliente(
                        RegistroPafEcfSpecifications.PorTipoRegistro<RegistroS2>(EntityBaseEmpresaSpecification<RegistroPafEcf>.PorEmpresa(empresa.ToString())),
                        mesaOrigem),
                    SituacaoMesaConta.Fechada)
                .SatisfiedBy();

                var registroS2Base = Collection.Find(specRegistroS2).FirstOrDefault();

                if (!registroS2Base.IsNull())
                {
                    // Remaining items mean the header total is recomputed from them. With none
                    // left, the origin header is marked Cancelada.
                    if (countRegistrosS3 > 0)
                        registroS2Base.To<RegistroMesaConta>().AtualizarValor(Collection.Find(specRegistroS3).ToList().OfType<RegistroItemMesaConta>());
                    else
                        registroS2Base.To<RegistroS>().AtualizarSituacao(SituacaoMesaConta.Cancelada);

                    await UpdateAsync(registroS2Base);
                }
            }
        }

        /// <summary>
        /// Builds one S3 wrapper per item followed by one S2 header wrapper. The header is always
        /// the last element of the returned list.
        /// </summary>
        private IEnumerable<RegistroPafEcf> CriarRegistroS(IEnumerable<ItemMesaConta> itens, string numeroFabricacao, int coo, DateTime dataHoraAbertura)
        {
            var empresa = GetCollection<Emitente>().Find(x => x.Id == itens.First().EmpresaReferencia).FirstOrDefault();
            var configuracao = GetCollection<Configuracao>().Find(x => x.EmpresaReferencia == empresa.Id).FirstOrDefault();
            var dataHoraAberturaNovo = itens.Min(x => x.DataHora);

            // Keeps the earlier of the two times. For example, items at 12:10 and 12:30 with a
            // stored opening of 12:05 give 12:05; with the default of now, 12:10 wins.
            dataHoraAberturaNovo = dataHoraAbertura > dataHoraAberturaNovo ? dataHoraAberturaNovo : dataHoraAbertura;

            // Quantity decimal places come from the company configuration, which must exist.
            var registrosS3 = itens.Select(x => new RegistroItemMesaConta(RegistroS3.Criar()
                .ComCnpj(empresa.Cnpj)
                .ComCodigoProdutoServico(x.Codigo)
                .ComDescricao(x.Descricao)
                .ComQuantidade(x.Quantidade)
                .ComCasasDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
                .ComDataHoraDeAbertura(dataHoraAberturaNovo)
                .ComNumeroMesaContaCliente(x.NumeroMesaConta)
                .ComUnidade(x.Unidade)
                .ComCancelado(x.Cancelado)
                .ComValorUnitario(x.ValorUnitario)
                .Build(), x.Situacao, x.Id, x.DataHora, empresa.Id)).ToListEmptyWhenNull();

            // A stored fabrication number takes precedence over the first item's.
            var numeroFabricacaoEcf = numeroFabricacao ?? itens.FirstOrDefault()?.NumeroFabricacao;
            // Takes the larger of the stored COO and the first item's COO. Stored 0 with item 57
            // gives 57; stored 60 with item 57 gives 60.
            var cooEcf = coo <= (itens.FirstOrDefault()?.Coo ?? 0) ? itens.FirstOrDefault()?.Coo ?? 0 : coo;

            var registroS2Novo = RegistroS2.Criar().ComItens(registrosS3.Select(x => x.Registro).OfType<RegistroS3>())
                .ComCooConferenciaDeMesa(cooEcf)
                .ComNumeroDeFabricacaoDoEcfQueEmitiuAConferencia(numeroFabricacaoEcf)
                .ComDataHoraAbertura(dataHoraAberturaNovo)
                .Build();

            // The header's situation is taken from the first item.
            var registroMesaContaNovo = new RegistroMesaConta(registroS2Novo, itens.FirstOrDefault().Situacao, registroS2Novo.DataHoraDeAbertura, empresa.Id);

            return (new List<RegistroPafEcf>(registrosS3) { registroMesaContaNovo });
        }

        /// <summary>
        /// Replaces an R04 identified by fabrication number, COO and CCF/CVC/CBP. The record is
        /// expected to carry an IRegistroR04.
        /// </summary>
        public void AtualizarRegistroR04(RegistroPafEcf registroPafEcf)
        {
            if (!IsPaf(registroPafEcf.EmpresaReferencia))
                return;

            var registroR04 = registroPafEcf.Registro as IRegistroR04;

            Collection.DeleteOne(
                RegistroPafEcfSpecifications.PorCcf(
                    RegistroPafEcfSpecifications.PorCoo(
                        RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR04>(
                            RegistroPafEcfSpecifications.PorNumeroFabricacao(registroR04.NumeroDeFabricacao)),
                        registroR04.COO),
                    registroR04.CCFOuCVCOuCBP)
                .SatisfiedBy());

            // base.Add skips the counter increment done by the overridden Add, so a replacement is
            // not counted as a new record.
            base.Add(registroPafEcf);
        }

        /// <summary>
        /// Rebuilds the D records of an auxiliary document (DocumentoAuxiliarPrevisao), excluding
        /// PedidoCompra, from its current items.
        /// </summary>
        public async Task GerarRegistrosD(Movimentacao entity)
        {
            if (!IsPaf(entity.EmpresaReferencia) || !(entity is DocumentoAuxiliarPrevisao) || entity is PedidoCompra)
                return;

            // Concurrent queues because the Parallel.ForEach bodies below enqueue from several
            // threads. registrosD is sent to Salvar and registrosDAtualizar is replaced directly.
            var registrosD = new ConcurrentQueue<RegistroPafEcf>(); var registrosDAtualizar = new ConcurrentQueue<RegistroPafEcf>();
            // Awaiting the ContinueWith task waits for the whole continuation, including the
            // writes.
            await Collection.OfType<RegistroD>().Find(x => x.MovimentacaoReferencia.Equals(entity.Id)).ToListAsync()
                .ContinueWith(task =>
                {
                    var registrosD2Base = task.Result;
                    var registroD2 = registrosD2Base.FirstOrDefault(x => x.Registro is RegistroD2);
                    // Reuses the stored D2's Id when there is one, so a rebuild targets the same
                    // document instead of creating a duplicate.
                    var registroD2Novo = new RegistroD(new RegistroD2(((JuridicaHistorico)entity.Empresa).Cnpj, entity.DataHoraEmissao, entity.Pessoa.CpfCnpj, null, null, null, null, null, 0, entity.Numero, entity.Tipo, entity.Total, 0, 0, entity.Pessoa.Nome),
                    entity.DataHoraEmissao, entity.EmpresaReferencia, entity.Id, registroD2?.Id ?? ObjectId.GenerateNewId());

                    // A stored D2 with an invalid key keeps its Id and goes to Salvar, which finds
                    // it by Id and returns without writing.
                    if (registroD2.IsNotNull() && registroD2.ChavePafValida)
                        registrosDAtualizar.Enqueue(registroD2Novo);
                    else
                        registrosD.Enqueue(registroD2Novo);

                    var registrosD3Base = registrosD2Base.Where(x => x.Registro is RegistroD3);

                    Parallel.ForEach(entity.Itens.OfType<IItemDocumentoAuxiliar>(), item =>
                   {
                       // Stored D3 records are paired with items by item number.
                       var registroD3Base = registrosD3Base.FirstOrDefault(x => x.Registro.To<RegistroD3>().NumeroDoItem == item.Numero);
                       var registroD3Novo = CriarRegistroD3(item, entity.Numero);
                       var registroD3 = new RegistroD(registroD3Novo, entity.DataHoraEmissao, entity.EmpresaReferencia, entity.Id, registroD3Base?.Id ?? ObjectId.GenerateNewId());

                       if (registroD3Base.IsNotNull() && registroD3Base.ChavePafValida)
                           registrosDAtualizar.Enqueue(registroD3);
                       else
                           registrosD.Enqueue(registroD3);

                       // ObterLog compares the new D3 with the stored one (null when the item is
                       // new). A non-null result is a D4 log entry saved with a fresh Id.
                       var registroD4Novo = registroD3Novo.ObterLog(registroD3Base?.Registro.To<RegistroD3>());

                       if (registroD4Novo.IsNotNull())
                           registrosD.Enqueue(new RegistroD(registroD4Novo, entity.DataHoraEmissao, entity.EmpresaReferencia, entity.Id));
                   });

                    // Inserts happen before the D4 pass below. That pass only sees D4 records
                    // loaded before this call, not the ones just queued.
                    Salvar(registrosD);

                    Parallel.ForEach(registrosD2Base.Where(x => x.Registro is RegistroD4), registroD =>
                   {
                       var registroD4 = registroD.Registro.To<RegistroD4>();

                       // Only stored D4 entries without a DAV number and with a valid key are
                       // stamped with the document number.
                       if (registroD4.NumeroDoDav > 0 || !registroD.ChavePafValida)
                           return;

                       registroD4.NumeroDoDav = entity.Numero;
                       var registroD4Atualizar = new RegistroD(registroD4, entity.DataHoraEmissao, entity.EmpresaReferencia, entity.Id, registroD.Id);
                       registrosDAtualizar.Enqueue(registroD4Atualizar);
                   });

                    // Each queued record replaces the stored document with the same Id.
                    foreach (var registroPafEcf in registrosDAtualizar)
                        Collection.ReplaceOne(x => x.Id.Equals(registroPafEcf.Id), registroPafEcf);
                });
        }

        /// <summary>
        /// Maps a document item to a D3 line. The cancellation indicator is 1 for cancelled and 0
        /// otherwise. Decimal places fall back to 3 when the item does not convert to Item.
        /// </summary>
        private RegistroD3 CriarRegistroD3(IItemDocumentoAuxiliar item, long numeroMovimentacao)
        {
            return new RegistroD3(item.DataHora,
                                        TotalizadorParcial.ObterAliquotaParaRegistroD3(item),
                                        numeroMovimentacao,
                                        item.Numero,
                                        item.ProdutoServico.CodigoInterno,
                                        item.ProdutoServico.Descricao,
                                        item.Quantidade,
                                        item.ProdutoServico.UnidadeMedida.Sigla,
                                        item.PrecoUnitario,
                                        item.DescontoDigitado,
                                        item.OutrasDespesasDigitado,
                                        item.TotalLiquido,
                                        TotalizadorParcial.ObterSituacaoTributariaParaRegistroD3(item),
                                        (IndicadorDeCancelamento)(item.Cancelado ? 1 : 0),
                                        item.To<Item>()?.DecimaisQuantidade ?? 3,
                                        item.To<Item>()?.DecimaisPrecoUnitario ?? 3);
        }
    }
}
