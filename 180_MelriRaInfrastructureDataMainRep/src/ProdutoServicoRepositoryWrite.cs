/*
 * Persists product and service records in MongoDB and keeps a separate Identificador collection in
 * step with each record's identifiers. New and updated records without an internal code get the
 * next value from a shared Sequencia counter document. Adding also bumps the PAF-ECF register
 * number and hands back an undo action. Most other public methods run one UpdateMany that sets a
 * single field on every document whose id is in the given list. The rest are maintenance passes
 * over the whole collection: rebuilding search data, shrinking images, and backfilling missing
 * fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ProdutoServicoRepositoryWrite : RepositoryPafWrite<ProdutoServico>, IProdutoServicoRepositoryWrite
    {
        /// <summary>
        /// Register-number repository; AddWithDeleteAction asks it to advance the PAF-ECF register
        /// number by 1 after each successful insert.
        /// </summary>
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;

        public ProdutoServicoRepositoryWrite(IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite)
        {
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
        }

        /// <summary>
        /// Inserts the entity and one Identificador per value from ObterIdentificadores, each
        /// pointing back to entity.Id. It returns a closure the caller can run to remove both the
        /// record and its identifiers. The closure captures the entity itself, so it reads
        /// entity.Id when it runs, after base.Add has filled it in.
        /// </summary>
        public override Action AddWithDeleteAction(ProdutoServico entity)
        {
            var collectionIdentificador = GetCollection<Identificador>();
            Action deleteAction;
            // Whitespace-only codes are replaced here too, while Update only replaces null or
            // empty ones.
            if (string.IsNullOrWhiteSpace(entity.CodigoInterno))
            {
                // The counter is read and advanced before the insert, so a failed insert still
                // uses up that sequence value.
                var codigoInterno = CriarCodigoInterno(entity);
                entity.SetarCodigoInterno(codigoInterno.ToString());
            }

            try
            {
                base.Add(entity);
                collectionIdentificador.InsertMany(entity.ObterIdentificadores().Select(identificador => new Identificador(identificador, entity.Id)));
                _registroPafEcfRepositoryWrite.AtualizarNumeroRegistroPafEcf(1);
            }
            finally
            {
                // The closure is built in finally, but it is only returned when the try block
                // completed; an exception from the inserts or the counter update leaves the method
                // without it.
                deleteAction = () =>
                {
                    base.Delete(entity);
                    collectionIdentificador.DeleteMany(Builders<Identificador>.Filter.Where(x => x.ProdutoServicoReferencia.Equals(entity.Id)));
                };
            }

            return deleteAction;
        }

        /// <summary>
        /// Atomically increments Contador on the Sequencia document whose id is the ProdutoServico
        /// type name, creating that document if missing, and returns the value after the increment.
        /// The first call creates the document and returns 1, and the next returns 2. Products and
        /// services share this one counter because the key is always typeof(ProdutoServico).Name.
        /// </summary>
        public long CriarCodigoInterno(ProdutoServico entity)
        {
            var collection = GetCollection<Sequencia, string>();
            return collection.FindOneAndUpdate(x => x.Id.Equals(typeof(ProdutoServico).Name),
                    Builders<Sequencia>.Update.Inc(x => x.Contador, 1),
                    new FindOneAndUpdateOptions<Sequencia>
                    {
                        IsUpsert = true,
                        ReturnDocument = ReturnDocument.After
                    })
                .Contador;
        }
        /// <summary>
        /// Embeds a copy of the Marca document, not just its id, into every listed Produto. If no
        /// Marca has that id, FirstOrDefault yields null and the brand is set to null.
        /// </summary>
        public void AtualizarMarca(IEnumerable<ObjectId> produtosServicosReferencia, ObjectId marcaReferencia)
        {
            var marca = GetCollection<Marca>().Find(Builders<Marca>.Filter.Eq("_id", marcaReferencia)).FirstOrDefault();

            GetCollection<Produto>()
                .UpdateMany(
                Builders<Produto>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders<Produto>.Update.Set(x => x.Marca, marca));
        }

        /// <summary>
        /// Sets the same CodigoIMendes string on every listed Produto.
        /// </summary>
        public void AtualizarCodigoIMendes(IEnumerable<ObjectId> produtosServicosReferencia, string codigoIMendes)
        {
            GetCollection<Produto>()
                .UpdateMany(
                Builders<Produto>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders<Produto>.Update.Set(x => x.CodigoIMendes, codigoIMendes));
        }

        /// <summary>
        /// Sets the same DescricaoIMendes string on every listed Produto.
        /// </summary>
        public void AtualizarDescricaoIMendes(IEnumerable<ObjectId> produtosServicosReferencia, string descricaoIMendes)
        {
            GetCollection<Produto>()
               .UpdateMany(
               Builders<Produto>.Filter.In(x => x.Id, produtosServicosReferencia),
               Builders<Produto>.Update.Set(x => x.DescricaoIMendes, descricaoIMendes));
        }

        /// <summary>
        /// Unlike the brand, only the subgroup's ObjectId is stored, not an embedded copy.
        /// </summary>
        public void AtualizarSubgrupo(IEnumerable<ObjectId> produtosServicosReferencia, ObjectId subGrupoReferencia)
        {
            GetCollection<Produto>()
                .UpdateMany(
                Builders<Produto>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders<Produto>.Update.Set(x => x.SubGrupoReferencia, subGrupoReferencia));
        }

        /// <summary>
        /// Embeds the unit-of-measure document through Collection, so products and services both
        /// match. A missing unit gives null, as with the brand.
        /// </summary>
        public void AtualizarUnidadeMedida(IEnumerable<ObjectId> produtosServicosReferencia, ObjectId unidadeMedidaReferencia)
        {
            var unidadeMedida = GetCollection<UnidadeMedida>().Find(Builders<UnidadeMedida>.Filter.Eq("_id", unidadeMedidaReferencia)).FirstOrDefault();

            Collection
                .UpdateMany(
                Builders<ProdutoServico>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders<ProdutoServico>.Update.Set(x => x.UnidadeMedida, unidadeMedida));
        }
        /// <summary>
        /// The entry code goes to CodigoContabilEntrada.
        /// </summary>
        public void AtualizarCodigoContabilEntrada(IEnumerable<ObjectId> produtosServicosReferencia, string codigoContabil)
        {
            Collection
                .UpdateMany(
                Builders<ProdutoServico>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders< ProdutoServico>.Update.Set(x => x.CodigoContabilEntrada, codigoContabil));
        }

        /// <summary>
        /// The exit code goes to the CodigoContabil property.
        /// </summary>
        public void AtualizarCodigoContabilSaida(IEnumerable<ObjectId> produtosServicosReferencia, string codigoContabil)
        {
            Collection
                .UpdateMany(
                Builders<ProdutoServico>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders<ProdutoServico>.Update.Set(x => x.CodigoContabil, codigoContabil));
        }

        /// <summary>
        /// Resolves the numeric code to a TipoItem value object and stores that object on each
        /// listed record.
        /// </summary>
        public void AtualizarTipoItem(IEnumerable<ObjectId> produtosServicosReferencia, int codigoTipoItem)
        {
            var tipoItem = TipoItemValueObjectService.ObterPorCodigo(codigoTipoItem);

            Collection
                .UpdateMany(
                Builders<ProdutoServico>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders<ProdutoServico>.Update.Set(x => x.TipoItem, tipoItem));
        }

        /// <summary>
        /// Only documents reached through GetCollection&lt;Servico&gt;() are updated; the code is
        /// first resolved to its value object.
        /// </summary>
        public void AtualizarIndicadorOperacaoIbsCbs(IEnumerable<ObjectId> produtosServicosReferencia, int indicadorOperacaoIbsCbs)
        {
            var descricao = IndicadorOperacaoIbsCbsValueObjectService.ObterPorCodigo(indicadorOperacaoIbsCbs);

            GetCollection<Servico>()
                .UpdateMany(
                Builders<Servico>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders<Servico>.Update.Set(x => x.IndicadorOperacaoIbsCbs, descricao));

        }

        /// <summary>
        /// Converts the description to an Iat value. Iat.A stores an Arredondamento instance; every
        /// other result stores a Truncamento instance.
        /// </summary>
        public void AtualizarIat(IEnumerable<ObjectId> produtosServicosReferencia, string descricaoIat)
        {
            IndicadorArredondamentoTruncamento indicador;
            if (HelperEnum.RetornarValorPelaDescricao<Iat>(descricaoIat) == Iat.A)
            {
                indicador = new Arredondamento();
            }
            else
            {
                indicador = new Truncamento();
            }

            Collection
               .UpdateMany(
               Builders<ProdutoServico>.Filter.In(x => x.Id, produtosServicosReferencia),
               Builders<ProdutoServico>.Update.Set(x => x.IndicadorArredondamentoTruncamento, indicador));
        }
        /// <summary>
        /// Same pattern as AtualizarTipoItem, with the GeneroItem lookup.
        /// </summary>
        public void AtualizarGeneroItem(IEnumerable<ObjectId> produtosServicosReferencia, int codigoGeneroItem)
        {
            var genero = GeneroItemValueObjectService.ObterPorCodigo(codigoGeneroItem);

            Collection
                .UpdateMany(
                Builders<ProdutoServico>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders<ProdutoServico>.Update.Set(x => x.GeneroItem, genero));
        }

        /// <summary>
        /// Sets the same cashback percentage on every listed record.
        /// </summary>
        public void AtualizarPercentualCashback(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, decimal percentualCashback)
        {
            Collection
                .UpdateMany(
                Builders<ProdutoServico>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ProdutoServico>.Update.Set(x => x.PercentualCashback, percentualCashback));
        }

        /// <summary>
        /// Writes the given day count to DiasPrimeiroContatoPosVenda on every listed record.
        /// </summary>
        public void AtualizarDiasContatoPosVenda(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, int diasContatoPosVenda)
        {
            Collection
                .UpdateMany(
                Builders<ProdutoServico>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ProdutoServico>.Update.Set(x => x.DiasPrimeiroContatoPosVenda, diasContatoPosVenda));
        }

        public void AtualizarCaracteristica(IEnumerable<ObjectId> produtosServicosReferencia, string caracteristica)
        {

            GetCollection<Produto>()
                .UpdateMany(
                Builders<Produto>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders<Produto>.Update.Set(x => x.Caracteristica, caracteristica));
        }

        /// <summary>
        /// Loads the stored version before replacing it, so the entity can compare itself against
        /// it in VerificarAlteracaoCadastro. That copy also supplies the internal code.
        /// </summary>
        public override void Update(ProdutoServico entity)
        {
            var produtoServicoAntigo = GetCollection<ProdutoServico>().Find(x => x.Id.Equals(entity.Id)).FirstOrDefault();
            entity.VerificarAlteracaoCadastro(produtoServicoAntigo);

            // A blank incoming code is never saved. The stored code is reused if there is one;
            // otherwise a new sequence value is drawn.
            if (string.IsNullOrEmpty(entity.CodigoInterno))
            {
                if (string.IsNullOrEmpty(produtoServicoAntigo.CodigoInterno))
                {
                    var codigoInterno = CriarCodigoInterno(entity);
                    entity.SetarCodigoInterno(codigoInterno.ToString());
                }
                else
                {
                    entity.SetarCodigoInterno(produtoServicoAntigo.CodigoInterno);
                }
            }
            
            // After the replace, the identifiers are rebuilt delete-then-insert, so values removed
            // from the entity do not linger. The two calls are separate writes.
            base.Update(entity);
            var collectionIdentificador = GetCollection<Identificador>();
            collectionIdentificador.DeleteMany(Builders<Identificador>.Filter.Where(x => x.ProdutoServicoReferencia.Equals(entity.Id)));
            collectionIdentificador.InsertMany(entity.ObterIdentificadores().Select(identificador => new Identificador(identificador, entity.Id)));
        }

        /// <summary>
        /// Walks every stored record and passes the result of RecriarInformacoesPesquisa through
        /// Update. Each record therefore also gets its code check and identifier rebuild.
        /// </summary>
        public void RecriarInformacoesPesquisaProdutoServico()
        {
            var lojas = GetCollection<ProdutoServico>().AsQueryable().ToEnumerable();

            foreach (var produtoServico in lojas)
            {
                Update(produtoServico.RecriarInformacoesPesquisa());
            }
        }

        /// <summary>
        /// Deactivates records by setting Ativo to false; no document is removed.
        /// </summary>
        public void Desativar(IEnumerable<ObjectId> produtosServicosReferencia)
        {
            Collection.UpdateMany(
                Builders<ProdutoServico>.Filter.In(x => x.Id, produtosServicosReferencia),
                Builders<ProdutoServico>.Update.Set(x => x.Ativo, false));
        }

        /// <summary>
        /// Backfills only documents where the field is absent, setting 0. Existing values are
        /// untouched, and IsUpsert false means no document is created. The returned task is not
        /// awaited here.
        /// </summary>
        public Task AdicionarPropriedadeDiasPrimeiroContatoPosVenda()
        {
            return Collection.UpdateManyAsync(
                Builders<ProdutoServico>.Filter.Exists(x => x.DiasPrimeiroContatoPosVenda, false),
                Builders<ProdutoServico>.Update.Set(x => x.DiasPrimeiroContatoPosVenda, 0),
                new UpdateOptions { IsUpsert = false });
        }

        /// <summary>
        /// Same backfill for PercentualCashback, using decimal.Zero.
        /// </summary>
        public Task AdicionarPropriedadePercentualCashback()
        {
            return Collection.UpdateManyAsync(
                Builders<ProdutoServico>.Filter.Exists(x => x.PercentualCashback, false),
                Builders<ProdutoServico>.Update.Set(x => x.PercentualCashback, decimal.Zero),
                new UpdateOptions { IsUpsert = false });
        }

        /// <summary>
        /// Re-encodes stored product images by decompressing, resizing with the arguments 400 and
        /// 70, recompressing, and saving each record through Update.
        /// </summary>
        public void RedimensionarImagensProdutoServico()
        {
            var produtosServicos = GetCollection<ProdutoServico>().AsQueryable().ToEnumerable();

            foreach (var produtoServico in produtosServicos)
            {
                // Skips entries where To<Produto> yields null or the image is null. The next check
                // skips images of 10 bytes or fewer.
                if (HelperObject.IsNull(HelperObject.To<Produto>(produtoServico)?.Imagem)) continue;
                if (HelperObject.To<Produto>(produtoServico).Imagem.Length <= 10) continue;

                // The MemoryStream is disposed once the resized image has been compressed and the
                // record updated.
                using (var stream = new MemoryStream(HelperImage.Decompress(HelperObject.To<Produto>(produtoServico).Imagem)))
                {
                    HelperObject.To<Produto>(produtoServico).SetarImagem(HelperImage.Compress((BitmapSource)RedimensionarImagem.ResizeImage(stream, 400, 70)));
                    Update(produtoServico);
                }
            }
        }
    }
}
