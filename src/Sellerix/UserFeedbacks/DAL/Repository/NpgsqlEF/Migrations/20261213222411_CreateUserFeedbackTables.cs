/*
 * Creates the two tables of NpgsqlEFContext's schema, and Down drops them again. UserFeedbacks
 * gets an identity Id that PostgreSQL fills in by default. UserIsSyncs is keyed by UserId with no
 * value generation, which matches the context's model. Text and byte-array columns allow null; the
 * numeric and boolean columns do not.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.DBHelpers;

#nullable disable

namespace Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.Migrations
{
    [DbContext(typeof(NpgsqlEFContext))]
    [Migration("20261213222411_CreateUserFeedbackTables")]
    public class CreateUserFeedbackTables : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ClientLogStatus, a byte in the model, is stored as smallint, and Created holds Unix
            // seconds as bigint. With IdentityByDefaultColumn, the database generates Id unless an
            // insert supplies one explicitly.
            migrationBuilder.CreateTable(
                name: "UserFeedbacks",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    UserId = table.Column<long>(type: "bigint", nullable: false),
                    UserName = table.Column<string>(type: "text", nullable: true),
                    Email = table.Column<string>(type: "text", nullable: true),
                    Message = table.Column<string>(type: "text", nullable: true),
                    Created = table.Column<long>(type: "bigint", nullable: false),
                    ClientLogStatus = table.Column<byte>(type: "smallint", nullable: false),
                    AdminComment = table.Column<string>(type: "text", nullable: true),
                    LogBytes = table.Column<byte[]>(type: "bytea", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserFeedbacks", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "UserIsSyncs",
                columns: table => new
                {
                    UserId = table.Column<long>(type: "bigint", nullable: false),
                    IsSync = table.Column<bool>(type: "boolean", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserIsSyncs", x => x.UserId);
                });
        }

        /// <summary>
        /// Drops both tables; neither references the other, so the order of the two drops does not
        /// matter.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "UserFeedbacks");

            migrationBuilder.DropTable(
                name: "UserIsSyncs");
        }
    }
}
